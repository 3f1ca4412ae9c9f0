/*
 * A UI reward wheel spins to a prize chosen in advance. StartSpin picks a random duration and a
 * reward index from the shared spin setup and builds a target angle of whole turns plus the
 * prize's sector offset. It then runs a coroutine that eases the rotation along an animation curve
 * while adjusting the looping sound's pitch. At the end it snaps to the exact angle, stores the
 * index and notifies the UI to pay out. The spinning flag blocks a new spin until the current one
 * finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheel : MonoBehaviour
    {
        bool spinning;
        [Header("Звук вращения")]
        public AudioSource soundWheel;

        [Header("Кривая анимации")]
        public bool useRandom;
        public AnimationCurve animationCurveSound;
        public AnimationCurve animationCurve;
        public List<AnimationCurve> animationCurves;

        float anglePerItem;
        [Header("Объект который вращаем")]
        RectTransform transform;
        int randomTime;
        int itemNumber;

        static SpinWheel _instance;

        /// <summary>
        /// This is a lazy singleton that searches the scene only while no instance is cached.
        /// </summary>
        static public SpinWheel instance
        {
            get
            {

                if (_instance == null)
                {
                    _instance = FindObjectOfType<SpinWheel>();
                }
                return _instance;
            }
        }

        void Start()
        {
            transform = GetComponent<RectTransform>();
            SetupWheel();
        }

        void SetupWheel()
        {
            spinning = false;
            // Both operands are integers, so eight rewards give 45° per item and seven give 51°,
            // not 51.43°.
            anglePerItem = (360 / RewardSpinScript.instance.spinWheelSetup.rewardsList.Length);
        }

        public void StartSpin()
        {
            if (!spinning)
            {
                //Выбираем продолжительность вращения
                randomTime = Random.Range(RewardSpinScript.instance.spinWheelSetup.spinDurationMin, RewardSpinScript.instance.spinWheelSetup.spinDurationMax);

                //Выбираем приз который будет получен
                itemNumber = RewardSpinScript.instance.spinWheelSetup.GetRandItem();

                //Угол на который вращается колесо
                float maxAngle = (RewardSpinScript.instance.spinWheelSetup.speed * 360) * randomTime + (itemNumber * anglePerItem);

                //Вращение
                StartCoroutine(SpinTheWheel((5 * randomTime), maxAngle));
            }
        }

        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            Debug.Log("ROTATE 1");
            spinning = true;

            transform = GetComponent<RectTransform>();

            float timer = 0.0f;
            float startAngle = transform.eulerAngles.z;
            // Subtracting the current angle makes the final absolute rotation equal the computed
            // target whatever angle the wheel started at.
            maxAngle = maxAngle - startAngle;

            //Выбираем рандомную AnimationCurve
            int animationCurveNumber = Random.Range(0, animationCurves.Count);
            if(useRandom)
            Debug.Log("Animation Curve №" + animationCurveNumber);

            AnimationCurve animCurve = useRandom ? animationCurves[animationCurveNumber] : animationCurve;

            //Включаем звук вращения
            if (soundWheel)
            {
                soundWheel.loop = true;
                soundWheel.Play();
            }

            // Наше колесо вращается
            while (timer < time)
            {
                Debug.Log("ROTATE 2");
                //Угол поворота
                float angle = maxAngle * animCurve.Evaluate(timer / time);

                transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
                timer += Time.deltaTime;

                //Управление звуком
                if (soundWheel)
                {
                    soundWheel.pitch = animationCurveSound.Evaluate(timer / time);
                }

                // Yielding 0 waits one frame.
                yield return 0;
            }

            // The last frame's progress is just under 1, so the wheel is set exactly to the target
            // here.
            transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
            spinning = false;

            //Выключаем звук вращения
            if (soundWheel)
            {
                soundWheel.Stop();
            }

            //Выдаем награду
            RewardPlayer();
        }

        /// <summary>
        /// The index is stored before the UI is notified, so SpinCompleted can read it. The reward
        /// amount comes from RewardSpinScript's rewardCount.
        /// </summary>
        void RewardPlayer()
        {
            RewardSpinScript.instance.itemNumber = itemNumber;
            Debug.Log(string.Format("Вы выйграли приз №{0}: {1}", itemNumber, RewardSpinScript.instance.rewardCount));

            RewardSpinUIHandler.instance.SpinCompleted();
            RewardSpinUIHandler.instance.AddMoney(RewardSpinScript.instance.rewardCount);
        }
    }
}
