// Small working replacement of the EasyTouch gesture plug-in, written from its callers in src/:
// the host reports a gesture and it is delivered as a message (On_SimpleTap, On_TouchDown,
// On_TouchUp, On_Drag, On_DragEnd) to the picked object and to the receiver that a script named
// with SetOtherReceiverObject, once to each.
using UnityEngine;

public sealed class Gesture
{
	/// <summary>The object under the touch, or null on empty screen.</summary>
	public GameObject pickObject;
	/// <summary>Screen pixels.</summary>
	public Vector2 position;
}

public static class EasyTouch
{
	static GameObject receiver;

	public static void SetOtherReceiverObject(GameObject receiverObject) => receiver = receiverObject;

	/// <summary>Delivers a gesture message, for the host.</summary>
	public static void Raise(string message, GameObject pickObject, Vector2 position)
	{
		Gesture gesture = new Gesture { pickObject = pickObject, position = position };
		if (pickObject) pickObject.SendMessage(message, gesture);
		if (receiver && receiver != pickObject) receiver.SendMessage(message, gesture);
	}
}
