/*
 * Reports which attack is in progress from the animations playing, checking left punch, right
 * punch, jump kick and slide in that order, so the first one playing wins and "no" means none is
 * playing.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Guy/Attack")]
public class GuyAttack : MonoBehaviour {

	private AnimationState animPunchL;
	private AnimationState animPunchR;
	private AnimationState animKick;
	private AnimationState animSlide;
	private Animation anim;

	public void Start () {

		anim = transform.FindChild("guy anim").animation;
		animPunchL	= anim["guy_punch_l"];
		animPunchR	= anim["guy_punch_r"];
		animKick	= anim["guy_jump_kick"];
		animSlide	= anim["guy_slide"];
	}

	public Attack attack {	//узнать что идет сейчас
		get {
			if (anim.IsPlaying ("guy_punch_l")) {
				return Attack.leftHand;
			}
			if (anim.IsPlaying ("guy_punch_r")) {
				return Attack.rightHand;
			}
			if (anim.IsPlaying ("guy_jump_kick")) {
				return Attack.kick;
			}
			if (anim.IsPlaying ("guy_slide")) {
				return Attack.slide;
			}

			return Attack.no;
		}
	}
	public enum Attack {
		leftHand, rightHand, kick,	no,		slide
	}

}
