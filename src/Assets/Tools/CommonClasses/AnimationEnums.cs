/*
 * Maps a raw situation ID byte to the camera group a move starts in: standing, clinch or ground.
 * FightAnimationController calls it with a move's start situation to decide whether to switch the
 * arena camera.
 */
using System;
using Obravel.Logger;

public class AnimationEnums {

	public static MoveCameraGroup GetCameraGroup(byte situationID) {
		Situation situation = Situation.standing;
		// Only IDs that Enum.IsDefined recognises are cast; any other ID keeps the standing
		// default and so maps to the Standing group.
		if (Enum.IsDefined (typeof(Situation), situationID)) {
			situation = (Situation)situationID;
		}
		switch(situation) {
		case Situation.standing:
			return MoveCameraGroup.Standing;
		case Situation.clinch:
			return MoveCameraGroup.Clinch;
		case Situation.ground:
		case Situation.submittedground:
		case Situation.submitterground:
		case Situation.deepsubmitted:
		case Situation.deepsubmitter:
		case Situation.topmount:
		case Situation.topmountedontheback:
		case Situation.dominanthalfguard:
		case Situation.inferiorhalfguard:
		case Situation.armbarvictim:
		case Situation.leglockvicttim:
		case Situation.headlockgroundvictim:
		case Situation.guillotinechokedontheground:
		case Situation.fullguardontop:
		case Situation.fullguardontheback:
		case Situation.americanavictim:
		case Situation.sidemounttop:
		case Situation.sidemountunder:
		case Situation.performinganarmtriangle:
		case Situation.chockedbyarmtriangle:
		case Situation.holdsopponentdown:
		case Situation.standinginsideguard:
		case Situation.stuckinclosedguard:
		case Situation.performinganarmbar:
		case Situation.performingakimura:
		case Situation.kneelinginsideguard:
		case Situation.rubberguardonyourback:
		case Situation.lockedinrubberguard:
		case Situation.beinghelddown:
		case Situation.peformingaspinallock:
		case Situation.attemptingaguillotinechoke:
		case Situation.performingamericana:
			return MoveCameraGroup.Ground;
		// Any Situation value not listed above also maps to Standing.
		default:
			return MoveCameraGroup.Standing;
		}
	}
}
