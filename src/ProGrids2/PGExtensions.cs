/*
 * Small extension helpers for Transform arrays, vectors and cameras, each answering its check in
 * one pass.
 */
using UnityEngine;

namespace ProGrids2
{
    public static class PGExtensions
    {
        public static bool Contains(this Transform[] t_arr, Transform t)
        {
            for(int i = 0; i < t_arr.Length; i++)
                    if (t_arr[i] == t)
                            return true;
            return false;
        }

        public static float Sum(this Vector3 v)
        {
            // Adds the x, y and z components, so (1, 2, 3) gives 6.
            return v[0] + v[1] + v[2];
        }

        public static bool InFrustum(this Camera cam, Vector3 point)
        {
            Vector3 screenPoint = cam.WorldToViewportPoint(point);

            // Viewport x and y run from 0 to 1 across the visible area, inclusive at the edges. A
            // negative z means the point lies behind the camera.
            return screenPoint.x >= 0f &&
                    screenPoint.x <= 1f &&
                    screenPoint.y >= 0f &&
                    screenPoint.y <= 1f &&
                    screenPoint.z >= 0f;
        }
    }
}
