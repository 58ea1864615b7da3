/// <summary>
/// The page or phase the game is in; button clicks are dispatched on it.
/// </summary>
public enum eGAMESTATE
{
	None,
	GamePlay,
	Menu,
	LevelSelection,
	VehicleSelection,
	Shop,
	Store,
	FreeCash,
	Settings,
	Rate,
	Pause,
	RetriveLevel,
	LevelComplete,
	LevelFail
}

/// <summary>
/// Background tracks. Menu and GamePlay index SoundsHandler._BGSounds, so they come first.
/// </summary>
public enum eBGSoundSource
{
	Menu,
	GamePlay,
	NOSound
}

public enum eEffectSoundSource
{
	Button,
	LevelComplete,
	LevelFail
}
