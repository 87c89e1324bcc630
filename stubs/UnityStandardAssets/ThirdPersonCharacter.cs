// Stand-in for Unity's standard asset ThirdPersonCharacter: Move keeps the last move it was given.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public Vector3 lastMove;
		public void Move (Vector3 move, bool crouch, bool jump) { lastMove = move; }
	}
}
