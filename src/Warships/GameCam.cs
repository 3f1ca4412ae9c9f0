/*
 * A chase camera sits behind its parent. Each frame the ship's speed feeds two curves, one for
 * pitch in degrees and one for distance. The camera is placed that far back along the pitched
 * direction and tilted to match.
 */
using UnityEngine;

namespace Warships
{
    public class GameCam : MonoBehaviour
    {
        public ShipController control;
        public AnimationCurve distance;
        public AnimationCurve angle;

        void Update()
        {
            if (control != null)
            {
                float speed = control.Speed;

                Quaternion transRot = Quaternion.Euler(angle.Evaluate(speed), 0, 0);
                transform.localPosition = transRot * Vector3.back * distance.Evaluate(speed);
                transform.localRotation = transRot;
            }
        }
    }
}
