/*
 * Plays the spa scene to its end by dragging tools over the model. First the spa pack is bought
 * from the store that the locked scene opens. Then the face chain (soap, shower, mask, cucumbers,
 * towel) and the arm chain (soap, shower) are run, and each step waits for the scene's state
 * machine to reach that step's state. Drags are sent as pointer events to a tool's drag object,
 * with positions taken from the face or arm close-up camera. The progress bar is read after each
 * chain.
 */
using System.Collections.Generic;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SpaTests : GameTest
    {
        static GameObject Drag(string tool)
        {
            // The tool's drag child, not the tool itself, receives the pointer events.
            return GameObject.Find("UI Root").FindComponent<SpaTool>(tool).drag.gameObject;
        }

        static GameObject Art(string name)
        {
            return GameObject.Find("Art").FindGameObjectByNameInAllChildren(name);
        }

        static Vector3 Part(string name)
        {
            return Art(name).transform.position;
        }

        // The points of a 5 by 5 grid across a painted canvas, seen from the front.
        static Vector3[] Grid(string canvas)
        {
            Transform t = Art(canvas).transform;
            List<Vector3> points = new List<Vector3>();
            for (int v = 0; v < 5; v++)
            {
                for (int u = 0; u < 5; u++)
                {
                    // Local coordinates run from -0.4 to 0.4 in steps of 0.2: u = 0 gives -0.4 and
                    // u = 4 gives 0.4. Since v is the outer loop, the 25 points go row by row
                    // starting at v = -0.4.
                    points.Add(t.TransformPoint(new Vector3(u * 0.2f - 0.4f, v * 0.2f - 0.4f, 0f)));
                }
            }
            return points.ToArray();
        }

        // Drags a UI tool from where it lies over each point as the close-up camera sees it: the
        // canvas's raycaster presses it, so the tool follows the pointer through the UI camera.
        static void DragOver(GameObject tool, Camera view, params Vector3[] points)
        {
            GameObject ui = GameObject.Find("UI Root");
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.pointerPressRaycast = new RaycastResult { gameObject = tool, module = ui.GetComponent<GraphicRaycaster>() };
            // The drag starts at the tool's own screen point, seen through the UI camera.
            data.position = ui.FindComponent<Camera>("Camera").WorldToScreenPoint(tool.transform.position);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.beginDragHandler);
            foreach (Vector3 point in points)
            {
                // Each point is converted with the close-up camera, then dragged to twice with 0.2
                // s of play between, so the tool stays there across those frames.
                data.position = view.WorldToScreenPoint(point);
                ExecuteEvents.Execute(tool, data, ExecuteEvents.dragHandler);
                Player.Run(0.2f);
                ExecuteEvents.Execute(tool, data, ExecuteEvents.dragHandler);
            }
            ExecuteEvents.Execute(tool, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.pointerUpHandler);
        }

        static void WaitForState(P015Scene scene, string state)
        {
            // On timeout, the message names the state that was reached instead.
            Assert.True(Player.RunUntil(() => scene.MFSM.CurrentState == state, 10f), "no " + state + " but " + scene.MFSM.CurrentState);
            // The step's tools slide in.
            Player.Run(1.5f);
        }

        [Fact]
        public void TheSpasFaceAndArmChainsBothDoneEndTheGame()
        {
            EnterScene("P015");
            TORVILOR.Store store = WaitForStore();
            BuyFromStore("Spa");
            // The comparison store == null becomes true once Unity destroys the store, since a
            // destroyed object compares equal to null.
            Assert.True(Player.RunUntil(() => store == null && Object.FindObjectOfType<SceneLockPanel>() == null, 5f));
            GameObject bathtub = Art("P015_PR_Bathtub");
            Assert.True(Player.RunUntil(() => bathtub.activeSelf, 10f));
            Player.Run(1f);

            // The face: soap lathers the three foam pieces, the shower washes them off.
            P015Scene scene = Object.FindObjectOfType<P015Scene>();
            Click(Art("P015_PR_Labelface"));
            WaitForState(scene, "soap");
            Vector3[] foam = { Part("PR_Foam_01"), Part("PR_Foam_02"), Part("PR_Foam_03") };
            DragOver(Drag("soap1"), scene.HeadCamera, foam);
            WaitForState(scene, "shower");
            DragOver(Drag("shower"), scene.HeadCamera, foam);
            WaitForState(scene, "bowl");

            // The mask brushed on, cucumbers on the eyes, then the towel wipes both.
            DragOver(Drag("bowl1"), scene.HeadCamera, Grid("P015_PR_Mask"));
            WaitForState(scene, "cucumber");
            Vector3 left = Part("Bip002_eye_l");
            Vector3 right = Part("Bip002_eye_r");
            // The cucumbers go one per eye, with a second of play between them.
            DragOver(Drag("cucumber_01"), scene.HeadCamera, left);
            Player.Run(1f);
            DragOver(Drag("cucumber_02"), scene.HeadCamera, right);
            WaitForState(scene, "clean");
            // The towel passes over both eyes first, then over the whole mask grid.
            List<Vector3> wipe = new List<Vector3> { left, right };
            wipe.AddRange(Grid("P015_PR_Mask"));
            DragOver(Drag("clean"), scene.HeadCamera, wipe.ToArray());
            Assert.True(Player.RunUntil(() => scene.headFinish, 10f));
            Assert.True(Player.RunUntil(() => Art("P015_PR_Labelarm").activeSelf, 10f));
            // The face chain brings the bar to 0.65, checked to three decimals, and no message
            // dialog appears yet.
            Assert.Equal(0.65f, Bar, 3);
            Assert.Null(Object.FindObjectOfType<HintDialog_message>());

            // The arm: scrub the stains, then shower them away.
            Click(Art("P015_PR_Labelarm"));
            WaitForState(scene, "msoap");
            DragOver(Drag("soap1"), scene.ArmCamera, Grid("P015_PR_Stainsarm_r"));
            WaitForState(scene, "mshower");
            Vector3 arm = Part("P015_PR_Stainsarm_r");
            // The 60 points alternate half a unit left and right of the stains: i = 0 gives arm -
            // 0.5 and i = 1 gives arm + 0.5. At 0.2 s per point that is about 12 s of showering.
            Vector3[] sweep = new Vector3[60];
            for (int i = 0; i < sweep.Length; i++)
            {
                sweep[i] = arm + Vector3.right * (i % 2 == 0 ? -0.5f : 0.5f);
            }
            DragOver(Drag("mshower"), scene.ArmCamera, sweep);

            // Finishing the arm as well shows the message dialog, sets armFinish, brings the bar
            // to 0.9 and shows the next button.
            Assert.True(Player.RunUntil(() => Object.FindObjectOfType<HintDialog_message>() != null, 15f));
            Assert.True(scene.armFinish);
            Assert.Equal(0.9f, Bar, 3);
            Assert.True(Object.FindObjectOfType<NextButton>().gameObject.activeSelf);
        }
    }
}
