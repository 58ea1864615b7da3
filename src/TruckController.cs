/*
 * Runs the level flow for the player's truck. It reacts to trigger and collision contacts, and it
 * freezes or releases the truck's rigidbodies and controls for fail, pause, resume and respawn.
 * Reaching an end point hides that point, parks the truck and camera, and lowers the level's
 * remaining end-point count. After one second it either resumes play toward the next point or
 * shows level completion. The game state acts as a gate: contacts are ignored unless it is
 * GamePlay, and parking sets it to None until play resumes.
 */
using UnityEngine;

public class TruckController : MonoBehaviour
{
    
    [HideInInspector] public RCC_CarControllerV3 _truckControllerScript;
    private GameObject obj_VehicleCamera;
    public Rigidbody[] _truckRigidBody;
    [HideInInspector] public bool isInsideParkingTrigger;

    private GameObject obj_MapObj;

    public Transform _trailor;

    public CarsOfTheTruck carsofTurck;

    public Transform[] carsRestPositins;

    [HideInInspector] public GameObject objToDisable;

    [Header("Camera Resetter:")]
    public Transform t_CameraPoint;

    [HideInInspector] public EndTriggerScript scr_EndPoint;
    // Start is called before the first frame update
    void Start()
    {
        _truckControllerScript = GetComponent<RCC_CarControllerV3>();
        // Replaces whatever the Inspector held with every rigidbody under the truck, so the freeze
        // and release loops reach each child body.
        _truckRigidBody = gameObject.GetComponentsInChildren<Rigidbody>();
        // Both lookups go by object name. The camera is checked before use, but the map canvas is
        // not, so it must exist under this name.
        obj_VehicleCamera = GameObject.Find("RCCCamera");
        obj_MapObj = GameObject.Find("MapCanvas");
    }

    private void OnTriggerEnter(Collider _col)
    {
        if (StaticVariables.mGameState != eGAMESTATE.GamePlay)
            return;
        Debug.Log("Trigger ::" + _col.name);
        if (_col.CompareTag("EndPoint"))
        {
            objToDisable = _col.transform.gameObject;
            if (_col.GetComponent<EndTriggerScript>())
            {
                scr_EndPoint = _col.GetComponent<EndTriggerScript>();
            }

            OnReachTrigger();
        }
        else if (_col.name == "WaterProDaytime" || _col.name == "Hills")
        {
            CallForLevelFail(false);

        }

        else if (_col.name.Contains("ResetPoint"))
        {
            // Only the latest reset point touched is kept; its first child is where
            // OnVideoResetPos later places the truck.
            InGameUIHandler.Instance.trans_RecreationPoint = _col.transform.GetChild(0);

        }
    }

    /// <summary>
    /// Zeroing velocity before making the bodies kinematic stops the truck where it is; isTimer is
    /// only passed on to the UI handler.
    /// </summary>
    public void CallForLevelFail(bool isTimer = false)
    {
        _truckControllerScript.canControl = false;
        InGameUIHandler.Instance.CheckForResumePoint(isTimer);
        obj_MapObj.SetActive(false);
        foreach (Rigidbody eachRigidBody in _truckRigidBody)
        {
            eachRigidBody.velocity = Vector3.zero;
            eachRigidBody.isKinematic = true;
        }
    }
    public void CallForPause()
    {
        _truckControllerScript.canControl = false;
        obj_MapObj.SetActive(false);
        foreach (Rigidbody eachRigidBody in _truckRigidBody)
        {
            eachRigidBody.velocity = Vector3.zero;
            eachRigidBody.isKinematic = true;
        }
    }
    public void CallForResume()
    {
        _truckControllerScript.canControl = true;
        obj_MapObj.SetActive(true);
        foreach (Rigidbody eachRigidBody in _truckRigidBody)
        {
            eachRigidBody.velocity = Vector3.zero;
            eachRigidBody.isKinematic = false;
        }
    }
    public void OnVideoResetPos()
    {
        transform.position = InGameUIHandler.Instance.trans_RecreationPoint.position;
        transform.eulerAngles = InGameUIHandler.Instance.trans_RecreationPoint.eulerAngles;
        _truckControllerScript.canControl = true;
        obj_MapObj.SetActive(true);
        foreach (Rigidbody eachRigidBody in _truckRigidBody)
        {
            eachRigidBody.isKinematic = false;
            eachRigidBody.velocity = Vector3.zero;
        }
        // Straightens the trailer against the truck and moves each car to the rest position with
        // the same index, so carsRestPositins needs at least as many entries as cars.
        _trailor.localEulerAngles = Vector3.zero;

        for (int i = 0; i < carsofTurck.cars.Length; i++)
        {
            carsofTurck.cars[i].transform.position = carsRestPositins[i].transform.position;
            Debug.Log("Cars has reseted");

        }
    }
    void OnCollisionEnter(Collision _col)
    {
        if (StaticVariables.mGameState != eGAMESTATE.GamePlay)
            return;
        if (_col.collider.name == "WaterProDaytime" || _col.collider.name == "Hills")
        {
            CallForLevelFail(false);

        }
    }

    public void OnReachTrigger()
    {
        foreach (Rigidbody eachRigidBody in _truckRigidBody)
        {
            eachRigidBody.isKinematic = true;
        }
        _truckControllerScript.canControl = false;
        Debug.Log("PARKED::");

        // Disabling the end point object keeps its trigger from firing again.
        objToDisable.SetActive(false);


        SetCameraPoint();
        
    }

    void SetCameraPoint()
    {
        if (obj_VehicleCamera)
        {
            // The truck is snapped to the end point's resetter only when the camera was found, and
            // this uses scr_EndPoint from the latest end point contact.
            transform.position = scr_EndPoint.t_EndpointResetter.position;
            transform.rotation = scr_EndPoint.t_EndpointResetter.rotation;
            obj_VehicleCamera.GetComponent<RCC_Camera>().enabled = false;
            obj_VehicleCamera.transform.position = t_CameraPoint.position;
            obj_VehicleCamera.transform.rotation = t_CameraPoint.rotation;
            _trailor.localEulerAngles = new Vector3(_trailor.localEulerAngles.x, 0, _trailor.localEulerAngles.z);
        }

        obj_MapObj.SetActive(false);
        Debug.Log("Call Level Complete");
        // Leaving GamePlay makes the contact handlers ignore hits while parked, and
        // CheckForNextPoint decides what happens one second later. With three end points the
        // counter goes from 3 to 2 to 1 to 0, and only the third arrival shows level completion.
        StaticVariables.mGameState = eGAMESTATE.None;
        LevelManager.Instance.scr_LevelData.i_TotalEndPoints -= 1;
        Invoke("CheckForNextPoint", 1f);
        
    }

    void CheckForNextPoint()
    {
        if (LevelManager.Instance.scr_LevelData.i_TotalEndPoints > 0)
        {
            // Reverses what OnReachTrigger and SetCameraPoint switched off, so the truck can drive
            // to the next end point.
            StaticVariables.mGameState = eGAMESTATE.GamePlay;

            if (obj_VehicleCamera)
                obj_VehicleCamera.GetComponent<RCC_Camera>().enabled = true;
            isInsideParkingTrigger = false;   
            foreach (Rigidbody eachRigidBody in _truckRigidBody)
            {
                eachRigidBody.isKinematic = false;
            }
            _truckControllerScript.canControl = true;
            obj_MapObj.SetActive(true);
            LevelManager.Instance.SetTimeVal();
        }
        else
        {
            StartCoroutine(InGameUIHandler.Instance.ShowLevelComplete(1f));
        }
    }
}

[System.Serializable]
public class CarsOfTheTruck
{
    public GameObject[] cars;

}
