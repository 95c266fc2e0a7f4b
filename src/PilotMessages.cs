using UnityEngine;

public class PilotMessages : MonoSingleton<PilotMessages>
{
	public enum Message { INCOMING_MISSILE }

	/// One audio for each Message.
	public AudioSource[] messages;

	public void PlayMessage(Message m)
	{
		messages[(int)m].Play();
	}
}
