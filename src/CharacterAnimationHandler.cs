using UnityEngine;

/// <summary>
/// On each character of the character selection: plays the named state of its Animator.
/// </summary>
public class CharacterAnimationHandler : MonoBehaviour {

	public void actionAnimation () {
		GetComponent<Animator>().Play("Action");
	}

	public void RunAnimation () {
		GetComponent<Animator>().Play("Run");
	}

	public void JumpAnimation () {
		GetComponent<Animator>().Play("Jump");
	}

	public void additionalJumpAnimation () {
		GetComponent<Animator>().Play("AdditionalJump");
	}
}
