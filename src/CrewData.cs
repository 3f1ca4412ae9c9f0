using UnityEngine;

//Добавить в меню - позволяет создавать ассет используя вкладку Create в главном меню
[CreateAssetMenu(fileName = "CrewData", menuName = "Data/CrewData")]
public class CrewData : ScriptableObject
{
    /// <summary>
    /// One entry per crew role.
    /// </summary>
    public ShipCrewMember[] shipCrewMembers;

    /// <summary>
    /// The private constructor blocks new from other code. Instances come from the asset menu or
    /// ScriptableObject.CreateInstance.
    /// </summary>
    private CrewData()
    {
    }

    /// <summary>
    /// Serializable, so arrays of it are edited and stored inside the asset. The inspector does not
    /// call the constructors.
    /// </summary>
    [System.Serializable]
    public class ShipCrewMember
    {
        public enum ShipCrewMemberType
        {
            Captain,
            FirstOfficer,
            SecondOfficer
        }

        //Тип члена экипажа
        public ShipCrewMemberType shipMemberType;

        //Сетап члена экипажа
        public SetUp[] setup;

        //Аватар
        public Sprite avatar;

        // Параметры звена экипажа
        [System.Serializable]
        public class SetUp
        {
            //В сетапе есть бонус
            public Bonus[] bonus;

            //Цена сетапа
            public int price;

            //Бонус открыт
            public bool unlock;

            //Бонус текущий
            public bool current;

            //Бонус имя
            public string memberName;

            // Конструктор класса SetUp
            public SetUp(Bonus[] bonus, int price, bool unlock, bool current, string memberName)
            {
                // The array reference is stored, not copied, so later edits to the caller's array
                // show here.
                this.bonus = bonus;
                this.price = price;
                this.unlock = unlock;
                this.current = current;
                this.memberName = memberName;
            }
        }

        // Конструктор класса ShipCrewMember
        public ShipCrewMember(ShipCrewMemberType shipMemberType, SetUp[] setup)
        {
            this.shipMemberType = shipMemberType;
            // This stores the caller's array, not a copy.
            this.setup = setup;
        }
    }

    /// <summary>
    /// How bonusValue is read depends on bonusType.
    /// </summary>
    [System.Serializable]
    public class Bonus
    {
        //Перечисление типов бонусов
        public enum BonusType
        {
            armor,
            speed,
            damageMachingun,
            damageTorpedo
        }

        //Тип бонуса
        public BonusType bonusType;

        //Бонус значение
        public float bonusValue;

        // Конструктор класса Bonus
        public Bonus(BonusType bonusType, float bonusValue)
        {
            this.bonusType = bonusType;
            this.bonusValue = bonusValue;
        }
    }
}
