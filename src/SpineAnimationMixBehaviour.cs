using UnityEngine;
using UnityEngine.Playables;
using Spine;
using Spine.Unity;

public class SpineAnimationMixBehaviour : PlayableBehaviour {
	private float[] lastInputWeights;
	public int trackIndex;
	private Spine.AnimationState dummyAnimationState;

	override public void ProcessFrame(Playable playable, FrameData info, object playerData) {
		SkeletonAnimation spineComponent = playerData as SkeletonAnimation;
		if (spineComponent == null)
			return;

		Skeleton skeleton = spineComponent.Skeleton;
		Spine.AnimationState state = spineComponent.AnimationState;
		int inputCount = playable.GetInputCount();

		if (lastInputWeights == null || lastInputWeights.Length < inputCount) {
			lastInputWeights = new float[inputCount];
			for (int i = 0; i < inputCount; i++) {
				lastInputWeights[i] = 0f;
			}
		}

		// Update track or queue from timeline input.
		var lw = lastInputWeights;
		for (int clipIndex = 0; clipIndex < inputCount; clipIndex++) {
			float lastInputWeight = lw[clipIndex];
			float currentInputWeight = playable.GetInputWeight(clipIndex);
			bool triggerAnimation = lastInputWeight == 0 && currentInputWeight > 0;
			lw[clipIndex] = currentInputWeight;

			if (triggerAnimation) {                    
				var playableInput = (ScriptPlayable<SpineAnimationBehaviour>)playable.GetInput(clipIndex);
				SpineAnimationBehaviour input = playableInput.GetBehaviour();
				if (input.animationReference == null) {
					float mix = input.customDuration ? input.mixDuration : state.Data.DefaultMix;
					state.SetEmptyAnimation(trackIndex, mix);
				} else {
					if (input.animationReference.Animation != null) {
						var trackEntry = state.SetAnimation(trackIndex, input.animationReference.Animation, input.loop);
						trackEntry.EventThreshold = input.eventThreshold;
						trackEntry.DrawOrderThreshold = input.drawOrderThreshold;
						trackEntry.TrackTime = (float)playableInput.GetTime() * (float)playableInput.GetSpeed();
						trackEntry.TimeScale = (float)playableInput.GetSpeed();
						trackEntry.AttachmentThreshold = input.attachmentThreshold;
						if (input.customDuration)
							trackEntry.MixDuration = input.mixDuration;
					}
				}
				spineComponent.Update(0);
				spineComponent.LateUpdate();
			}
		}
	}

	public void PreviewEditModePose(Playable playable, SkeletonAnimation spineComponent) {
#if UNITY_EDITOR
		Skeleton skeleton = spineComponent.Skeleton;
		Spine.AnimationState state = spineComponent.state;
		int inputCount = playable.GetInputCount();

		// Optimized for just one clip.
		float inputWeight = 0f;
		int highestWeightInputIndex = 0;
		for (int clipIndex = 0; clipIndex < inputCount; clipIndex++) {
			float currentInputWeight = playable.GetInputWeight(clipIndex);
			if (currentInputWeight > inputWeight) {
				inputWeight = currentInputWeight;
				highestWeightInputIndex = clipIndex;
			}
		}

		var scriptPlayable = (ScriptPlayable<SpineAnimationBehaviour>)playable.GetInput(highestWeightInputIndex);
		SpineAnimationBehaviour input = scriptPlayable.GetBehaviour();
		// Apply track entry directly to skeleton.
		int trackIndex = 0;
		if (input.animationReference == null) {
			if (dummyAnimationState == null)
				dummyAnimationState = new Spine.AnimationState(state.Data);
			dummyAnimationState.SetEmptyAnimation(trackIndex, 0);
			dummyAnimationState.Apply(skeleton);
		} else {			
			if (input.animationReference.Animation != null && (input.animationReference.Animation.Duration > 0)) {
				input.animationReference.Animation.Apply(skeleton, 0f, (float)scriptPlayable.GetTime(), input.loop, null);
			}
		}
#endif
	}
}
