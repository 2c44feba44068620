/// <summary>
/// A Timeline playable behaviour that plays the sound effect named by soundKey through
/// Common.PlaySoundEffect when its clip starts playing, and logs a message when it pauses. The
/// other graph and frame callbacks are empty overrides.
/// </summary>
public class P021PlaySound : UnityEngine.Timeline.BasicPlayableBehaviour {
    public string soundKey;

    public override void OnGraphStart(UnityEngine.Playables.Playable playable) {
    }

    public override void OnGraphStop(UnityEngine.Playables.Playable playable) {
    }

    public override void PrepareFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
    }

    public override void ProcessFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info, object playerData) {
    }

    public override void OnBehaviourPlay(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
        Common.PlaySoundEffect(soundKey);
    }

    public override void OnBehaviourPause(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
        UnityEngine.Debug.Log("Play State Paused");
    }
}
