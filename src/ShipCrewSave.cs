/*
 * Serializable save record with one entry per crew member. Each entry holds the member's type, its
 * setup array from CrewData, and an integer upgrade progress behind a plain get/set property.
 */
using UnityEngine;

[System.Serializable]
public class ShipCrewSave
{
    //Хранит информация о членах экипажа
    public ShipCrewMemberSave[] tankCrewMembers;

    [System.Serializable]
    public class ShipCrewMemberSave
    {
        // Тип члена экипажа
        public CrewData.ShipCrewMember.ShipCrewMemberType tankMemberType;
        private int _upgradeProgress;



        // Сетап члена экипажа
        public CrewData.ShipCrewMember.SetUp[] setup;


        // Прогресс апгрейда
        public int UpgradeProgress
        {
            get
            {
                return _upgradeProgress;
            }

            set
            {
                _upgradeProgress = value;
            }
        }
    }
}
