// Stand-in for the Fabric Answers plug-in's event wrapper: holds the Java object of an Answers
// event, built through the Android bridge stand-in.
using UnityEngine;

namespace Fabric.Answers.Internal
{
	internal class AnswersEventInstanceJavaObject
	{
		public AndroidJavaObject javaObject;

		public AnswersEventInstanceJavaObject(string eventClassName, params object[] args)
		{
			javaObject = new AndroidJavaObject(eventClassName, args);
		}
	}
}
