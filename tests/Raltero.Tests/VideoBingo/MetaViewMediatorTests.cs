/*
 * Builds meta screen views and their mediators from bare GameObjects, filling the mediators'
 * fields by hand instead of through the container, then drives their lifecycle or private members
 * directly. The first test calls OnRegister, dispatches the view's init signal, tears down with
 * OnRemove then Cleanup, and passes only if a later completion dispatch throws nothing. The second
 * sets up the camera and reference cache the saga map reads, then uses reflection to step the
 * private NPC fly coroutine twice and to read its end point. Each test resets EngineLoop first, so
 * neither depends on the other's frame state.
 */
using System.Collections;
using System.Reflection;
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.hiddenobject;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>Meta screen mediators wired by hand, as their view's binder would, on views with no art.</summary>
    public class MetaViewMediatorTests
    {
        [Fact]
        public void MilestonePopupMediatorIgnoresACompletionSignalAfterItsViewIsRemoved()
        {
            EngineLoop.Reset();
            var popup = new GameObject("Milestones").AddComponent<MilestoneCompletePopup>();
            var mediator = new MilestoneCompletePopupMediator
            {
                pauseViewSignal = new PauseViewSignal(), resumeViewSignal = new ResumeViewSignal(), resetViewSignal = new ResetViewSignal(),
                resetViewPositionSignal = new ResetViewPositionSignal(), toggleInteractionSignal = new ToggleInteraction(),
                showCompletionPopupSignal = new ShowCompletionPopup(), showDialogSignal = new ShowDialogSignal(), view = popup,
            };
            mediator.OnRegister();
            popup.initViewSignal.Dispatch();
            // As View.OnDestroy does: the mediator's removal, then the view's cleanup.
            mediator.OnRemove();
            popup.Cleanup();

            mediator.showCompletionPopupSignal.Dispatch(-1);
        }

        [Fact]
        public void SagaGiftDropRunStartsAtTheMirrorOfItsEndAroundTheNodeWhenTheMapSitsElsewhere()
        {
            EngineLoop.Reset();
            var refs = new GameObject("Refs").AddComponent<CommonGameObjectRefs>();
            // vbCamera is private, so reflection sets it; the saga mediator reaches the camera
            // through the cache's refs built on the next two lines.
            typeof(CommonGameObjectRefs).GetField("vbCamera", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(refs, new GameObject("Camera").AddComponent<Camera>());
            new GameObject("Cache").AddComponent<CommonReferenceCache>().gameObjectRefs = refs;
            var map = new GameObject("Map").AddComponent<MetaSagaMapView>();
            var node = new GameObject("Node").AddComponent<MetaSagaNodeView>();
            node.nodeID = 1;
            node.transform.position = new Vector3(300, 40, 0);
            node.subNodes.Add(new GameObject("Sub").AddComponent<MetaSagaSubNodeView>());
            map.nodes.Add(node);
            map.NPCAnim = new GameObject("NPC").AddComponent<SkeletonAnimation>();
            var mediator = new MetaSagaMapMediator
            {
                view = map, progressionModel = new NodeProgressionModel { CurrentNode = 1 },
                sagaModel = new MetaSagaModel { currentSubLevel = new SagaSubNodeInfo { id = 1 } },
                transform = new GameObject("Mediator").transform,
            };
            // The NPC starts under the mediator's transform, away from the node, which is the case
            // where the run must start from the mirrored position.
            map.NPCAnim.transform.SetParent(mediator.transform);

            // Two MoveNext calls advance the coroutine past its first yield, where the NPC has
            // been reparented and placed; later steps are not run.
            var run = (IEnumerator)typeof(MetaSagaMapMediator).GetMethod("StartNPCFlyMovement", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mediator, null);
            run.MoveNext();
            run.MoveNext();
            float end = (float)typeof(MetaSagaMapMediator).GetMethod("GetMovementPointInXDirection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mediator, null);
            Assert.Same(node.transform, map.NPCAnim.transform.parent);
            // The expected start is the negated end x, compared to three decimal places, in the
            // node's local space after the reparenting checked just above.
            Assert.Equal(-end, map.NPCAnim.transform.localPosition.x, 3);
        }
    }
}
