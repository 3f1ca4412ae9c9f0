/*
 * A ScriptableObject asset describes the reward wheel: the reward list, the spin speed in turns,
 * the duration bounds and whether rewards are weighted. GetRandItem either picks uniformly or
 * walks cumulative chance ranges over a random point drawn below the total of all chances.
 * GetReward returns a reward's count with the index clamped into range.
 */
using UnityEngine;
using System;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheelSetup : ScriptableObject
    {
        [Header("Награды")]
        public RewardItem[] rewardsList;       // Награды на колесе

        [Header("Скорость вращения")]
        public int speed;                       // Скорость вращения колеса

        [Header("Границы продолжительности вращения")]
        public int spinDurationMin;             // Минимальная продолжительность вращения
        public int spinDurationMax;             // Максимальная продолжительность вращения

        [Header("Использовать ли шансы")]
        public bool useChances = true;          // Если включено, то элементы с наибольшим шансом будут выпадать чаще

        // Метод для получения награды
        public int GetReward(int id)
        {
            // The clamp maps −1 to the first reward and any index past the end to the last one.
            return rewardsList[Mathf.Clamp(id, 0, rewardsList.Length - 1)].count;
        }

        // Метод для получения случайного элемента
        public int GetRandItem()
        {
            if (useChances)
            {
                // For example, with chances 5, 3 and 2 the total is 10. Points 0–4 return 0, 5–7
                // return 1 and 8–9 return 2.
                int pointValue = UnityEngine.Random.Range(0, GetTotalChanceSum());
                int counter = 0;

                for (int i = 0; i < rewardsList.Length; i++)
                {
                    if (counter <= pointValue && pointValue < counter + rewardsList[i].chance)
                        return i;

                    counter += rewardsList[i].chance;
                }
            }
            else
            {
                return UnityEngine.Random.Range(0, rewardsList.Length);
            }

            // Zero is returned when no range contains the point, for example when every chance is
            // zero.
            return 0;
        }

        // Получаем сумму шансов
        int GetTotalChanceSum()
        {
            int totalSum = 0;

            for (int i = 0; i < rewardsList.Length; i++)
            {
                totalSum += rewardsList[i].chance;
            }

            return totalSum;
        }
    }
}
