/*
 * Places and scales this object once, at Start, as a 15-unit-thick slab just outside the chosen
 * left, right or bottom edge of the main camera's orthographic view.
 */
using UnityEngine;

namespace Opencoding.Console.Demo {

    internal class AttachToScreenEdge : MonoBehaviour {
        [SerializeField] private Edge _edge;

        private void Start() {
            float t = 15;
            // Offsetting the centre by half the thickness puts the slab's inner face exactly on
            // the view edge.
            float t_half = t/2;
            Camera cam = Camera.main;
            float half_height = cam.orthographicSize;
            // With orthographicSize 5 and aspect 1.6, half_width is 8, so a LEFT slab centres at x
            // = -15.5.
            float half_width = half_height * cam.aspect;

            switch (_edge) {
                case Edge.LEFT:
                    transform.position = new Vector3(-half_width - t_half, 0);
                    transform.localScale = new Vector3(t, half_height*2, 1);
                    break;
                case Edge.RIGHT:
                    transform.position = new Vector3(half_width + t_half, 0);
                    transform.localScale = new Vector3(t, half_height * 2, 1);
                    break;
                case Edge.BOTTOM:
                    transform.position = new Vector3(0, -half_height - t_half);
                    transform.localScale = new Vector3(half_width * 2, t, 1);
                    break;
            }
        }

        private enum Edge {
            LEFT,
            RIGHT,
            BOTTOM,
        }
    }
}
