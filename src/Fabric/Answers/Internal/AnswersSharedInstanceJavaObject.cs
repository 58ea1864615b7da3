/*
 * Fetches the shared Java-side Answers instance once, through its static getInstance, and forwards
 * named logging calls that carry an event's Java object to it.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
	internal class AnswersSharedInstanceJavaObject
	{
		private AndroidJavaObject javaObject;
		
		public AnswersSharedInstanceJavaObject()
		{
			AndroidJavaClass clazz = new AndroidJavaClass( "com.crashlytics.android.answers.Answers" );
			javaObject = clazz.CallStatic< AndroidJavaObject >( "getInstance" );
		}

		public void Log( string methodName, AnswersEventInstanceJavaObject eventInstance )
		{
			javaObject.Call( methodName, eventInstance.javaObject );
		}
	}
}
