/*
 * Evaluates linear, quadratic and cubic Bézier curves at parameter t by weighting the control
 * points with Bernstein polynomials, so t = 0 gives the first point and t = 1 the last.
 */
using UnityEngine;

namespace SdExtension.Util.math
{
    [System.Serializable]
    public class Bezier
    {
        ///贝塞尔曲线
        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t)
        {
            Vector3 point = Vector3.zero;
            float t2 = 1 - t;
            point = (t2) * P0 + (P1) * t;
            return point;
        }

        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
        {
            Vector3 point = Vector3.zero;

            float t3 = (1 - t) * (1 - t);
            float t2 = t * (1 - t);
            float t1 = t * t;

            // At t = 0.5 the weights are 0.25, 2 × 0.25 = 0.5 and 0.25.
            point = P0 * t3 + 2 * t2 * P1 + t1 * P2;
            return point;
        }

        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
        {
            Vector3 point = Vector3.zero;

            float t4 = (1 - t) * (1 - t) * (1 - t);
            float t3 = (1 - t) * (1 - t) * t;
            float t2 = t * t * (1 - t);
            float t1 = t * t * t;

            // At t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125, which sum to 1.
            point = P0 * t4 + 3 * t3 * P1 + 3 * t2 * P2 + P3 * t1;
            return point;
        }
    }
}
