/*
 * Turns a character kind and a level into a PlayerInfo filled with combat stats. GetData picks one
 * private builder for each listed CharecterEnum value. Each builder makes its own new PlayerInfo
 * and sets experience, HP, attack range, defense, speed, attack distance, attack speed and
 * critical chance from formulas of the level. The player-side builders give an experience curve.
 * Every enemy, boss and crystal builder sets ExpBase to 0 and adds Mnumber's small HP bonus, keyed
 * on the level's last digit. The static tep is shared by all calls to GetData.
 */
using UnityEngine;

/// <summary>
/// Data.
/// </summary>
public class GetCharcterData
{
    public GetCharcterData()
    {
    }

    /// <summary>
    /// Instance that is replaced on each call and reset by init. Every branch replaces it with a new
    /// object. An unmatched character returns the freshly initialized object.
    /// </summary>
    private static PlayerInfo tep = new PlayerInfo();

    /// <summary>
    /// Each matched branch replaces the init-ed object with the builder's own, so init only shapes
    /// the result for a kind with no branch. The builders never call init, so any field a builder
    /// skips keeps whatever new PlayerInfo() gave it.
    /// </summary>
    public static PlayerInfo GetData(CharecterEnum charcter, int lv)
    {
        tep = new PlayerInfo();
        tep.init();
        if (charcter == CharecterEnum.Avery)
        {
            tep= getAvery(lv);

        }
        else if (charcter == CharecterEnum.Jessie)
        {
            tep= getJessie(lv);
        }
        else if (charcter == CharecterEnum.Aaron)
        {
            tep= getAaron(lv);
        }
        else if (charcter == CharecterEnum.Swordsman)
        {
            tep= getSwordsman(lv);
        }
        else if (charcter == CharecterEnum.Cavalry)
        {
            tep= getCavalry(lv);
        }
        else if (charcter == CharecterEnum.HammerThrower)
        {
            tep= getHammerThrower(lv);
        }
        else if (charcter == CharecterEnum.EN1)
        {
            tep= getEN1(lv);
        }
        else if (charcter == CharecterEnum.EN2)
        {
            tep= getEN2(lv);
        }
        else if (charcter == CharecterEnum.EN3)
        {
            tep= getEN3(lv);
        }
        else if (charcter == CharecterEnum.EN1Boss)
        {
            tep= getEN1Boss(lv);
        }
        else if (charcter == CharecterEnum.EN1Boss2)
        {
            tep= getEN1Boss2(lv);
        }
        else if (charcter == CharecterEnum.EN4)
        {
            tep= getEN4(lv);
        }
        else if (charcter == CharecterEnum.EN5)
        {
            tep= getEN5(lv);
        }
        else if (charcter == CharecterEnum.EN6)
        {
            tep= getEN6(lv);
        }
        else if (charcter == CharecterEnum.Crystal)
        {
            tep = getCrystal(lv);
        }

        else if (charcter == CharecterEnum.EN2Boss)
        {
            tep = getEN2Boss(lv);
        }
        else if (charcter == CharecterEnum.EN3Boss)
        {
            tep = getEN3Boss(lv);
        }
        else if (charcter == CharecterEnum.EN7)
        {
            tep = getEN7(lv);
        }

        return tep;
    }



    /// <summary>
    /// Worked example for lv 5: ExpBase is 5*5*77 = 1925 and HP is 32 + 4*8 = 64. attackValueL is 8
    /// + (int)6.5 = 14, and defense is 2 + 5/6 = 2 by integer division.
    /// </summary>
    static PlayerInfo getAaron(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        // All three level ranges use one formula. A level above 30 matches none of them, so
        // ExpBase is not assigned here.
        if (lv <= 10)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv > 10 && lv < 21)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv >= 21 && lv < 31)
        {
            tep.ExpBase = lv * lv * 77;
        }

        tep.HPValueBase = 32 + (lv - 1) * 8;
        tep.attackValueL = 8 + (int)(lv * 1.3);
        // The high end copies the low end, so this character's attack range is a single value.
        tep.attackValueH = (float)tep.attackValueL;
        tep.defenseValue = 2 + lv / 6;
        tep.speedValue = 1f;
        tep.attackDistance = 10f;
        tep.attackSpeed = 1f;
        tep.critical = 0.05f;
        return tep;
    }

    static PlayerInfo getJessie(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        // Same range split and formula as getAaron, including no ExpBase assignment above level
        // 30.
        if (lv <= 10)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv > 10 && lv < 21)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv >= 21 && lv < 31)
        {
            tep.ExpBase = lv * lv * 77;
        }
        // The fractional step is truncated after multiplying: lv 4 gives 30 + (int)25.5 = 55.
        tep.HPValueBase = 30 + (int)((lv - 1) * 8.5);
        tep.attackValueL = 7 + (int)(lv - 1);
        tep.attackValueH = (float)tep.attackValueL;
        tep.defenseValue = 2 + lv / 10;
        tep.speedValue = 1f;
        tep.attackDistance = 10f;
        tep.attackSpeed = 1f;
        tep.critical = 0.05f;
        return tep;
    }

    static PlayerInfo getAvery(int lv)
    {

        PlayerInfo tep = new PlayerInfo();
        if (lv <= 10)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv > 10 && lv < 21)
        {
            tep.ExpBase = lv * lv * 77;
        }
        else if (lv >= 21 && lv < 31)
        {
            tep.ExpBase = lv * lv * 77;
        }
        tep.HPValueBase = 78 + (lv - 1) * 15;
        // Integer division rounds the half-level down, so lv 2 and lv 3 both give 5 + 1 = 6.
        tep.attackValueL = 5 + lv / 2;
        tep.attackValueH = (float)tep.attackValueL;
        tep.defenseValue = 3 + lv / 5;
        tep.speedValue = 1f;
        tep.attackDistance = 3f;
        tep.attackSpeed = 1f;
        tep.critical = 0.02f;
        return tep;
    }

    /// <summary>
    /// Returns a new object on each call, so earlier results are not overwritten.
    /// </summary>
    static PlayerInfo getSwordsman(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        // The cubic curve reaches 4*4*4*99 = 6336 at level 4. The linear branch starts from that
        // same constant, so lv 5 gives 6336 + 2000 = 8336 with no jump.
        if (lv <= 4)
        {
            tep.ExpBase = lv * lv * lv * 99;
        }
        else
        {
            tep.ExpBase = 6336 + 2000 * (lv - 4);
        }
        tep.HPValueBase = 30 + (lv - 1) * 6;
        // For lv 4 the low end is (int)2.67 + 5 = 7 and the high end is 7 + 4 + 8 = 19.
        tep.attackValueL = (int)(lv / 1.5f) + 5;
        tep.attackValueH = tep.attackValueL + lv + 8;
        tep.defenseValue = lv / 6 + 2;
        tep.speedValue = 1f;
        tep.attackDistance = 3f;
        tep.attackSpeed = 1f;
        tep.critical = 0.08f;

        return tep;
    }

    static PlayerInfo getCavalry(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        // As in getSwordsman, 4*4*4*128 = 8192 joins the cubic and linear parts at level 4, and
        // each later level adds 2200.
        if (lv <= 4)
        {
            tep.ExpBase = lv * lv * lv * 128;
        }
        else
        {
            tep.ExpBase = 8192 + 2200 * (lv - 4);
        }
        tep.HPValueBase = 20 + (lv - 1) * 5;
        tep.attackValueL = (int)(lv * 1.3) + 6;
        tep.attackValueH = tep.attackValueL + lv + 10;
        tep.defenseValue = lv / 7 + 1;
        tep.speedValue = 1;
        tep.attackDistance = 5;
        tep.attackSpeed = 1;
        tep.critical = 0.08f;
        return tep;
    }

    static PlayerInfo getHammerThrower(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        // 4*4*4*168 = 10752 is the level-4 value, and the linear branch continues from it with
        // 2400 per level.
        if (lv <= 4)
        {
            tep.ExpBase = lv * lv * lv * 168;
        }
        else
        {
            tep.ExpBase = 10752 + 2400 * (lv - 4);
        }
        tep.HPValueBase = 15 + (lv - 1) * 4;
        tep.attackValueL = (int)(lv * 1.7) + 10;
        tep.attackValueH = tep.attackValueL + lv + 13;
        tep.defenseValue = lv / 10 + 1;
        tep.speedValue = 1;
        tep.attackDistance = 15;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }


    static PlayerInfo getEN1(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        // For lv 12, HP is 18 + 96 + Mnumber(12) = 18 + 96 + 2 = 116, and attack runs from 16 to
        // 16 + 4 + 12 = 32.
        tep.HPValueBase = 18 + lv * 8 + Mnumber(lv);
        tep.attackValueL = 4 + lv;
        tep.attackValueH = tep.attackValueL + 4 + lv;
        tep.defenseValue = 1 + lv / 8;
        tep.speedValue = 1;
        tep.attackDistance = 3;
        tep.attackSpeed = 1;
        tep.critical = 0.02f;
        return tep;
    }

    static PlayerInfo getEN2(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 48 + lv * 10 + Mnumber(lv);
        tep.attackValueL = 8 + lv;
        tep.attackValueH = tep.attackValueL + 8 + lv;
        tep.defenseValue = lv / 6 + 2;
        tep.speedValue = 1;
        tep.attackDistance = 3;
        tep.attackSpeed = 1;
        tep.critical = 0.05f;
        return tep;
    }

    static PlayerInfo getEN3(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 20 + lv * 5 + Mnumber(lv);
        tep.attackValueL = 4 + lv * 2;
        tep.attackValueH = tep.attackValueL + lv + 8;
        // Integer division keeps defense at 0 until level 10.
        tep.defenseValue = lv / 10;
        tep.speedValue = 1;
        tep.attackDistance = 10;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

    static PlayerInfo getEN1Boss2(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 50 + lv * 20 + Mnumber(lv);
        tep.attackValueL = 5 + lv;
        tep.attackValueH = tep.attackValueL + lv;
        tep.defenseValue = lv / 5;
        tep.speedValue = 1;
        tep.attackDistance = 16;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

	/// <summary>
	/// EN1Boss, EN2Boss and EN3Boss share the 3000 + 50-per-level HP formula. They differ in attack
	/// base (10, 20, 30), and EN3Boss also adds 10 to the high end and has a higher critical
	/// chance.
	/// </summary>
	static PlayerInfo getEN1Boss(int lv)
	{
		PlayerInfo tep = new PlayerInfo();
		tep.ExpBase = 0;
		tep.HPValueBase = 3000 + lv * 50 + Mnumber(lv);
		tep.attackValueL = 10 + lv * 2;
		tep.attackValueH = tep.attackValueL + lv * 2;
		tep.defenseValue = lv / 5;
		tep.speedValue = 1;
		tep.attackDistance = 8;
		tep.attackSpeed = 1;
		tep.critical = 0.06f;
		return tep;
	}

    static PlayerInfo getEN4(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 35 + lv * 3 + Mnumber(lv);
        tep.attackValueL = 30 + lv * 2;
        tep.attackValueH = tep.attackValueL + lv + 8;
        tep.defenseValue = lv / 10;
        tep.speedValue = 1;
        tep.attackDistance = 2.5f;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

    static PlayerInfo getEN5(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 300 + lv * 15 + Mnumber(lv);
        // Truncation gives level 1 a low attack of 0, since (int)0.8 = 0.
        tep.attackValueL = (int)(lv * 0.8f);
        tep.attackValueH = tep.attackValueL + lv + 4;
        tep.defenseValue = lv / 10;
        tep.speedValue = 1;
        tep.attackDistance = 2;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

    static PlayerInfo getEN6(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 50 + lv * 5 + Mnumber(lv);
        tep.attackValueL = lv + 5;
        tep.attackValueH = tep.attackValueL + lv + 8;
        tep.defenseValue = lv / 10;
        tep.speedValue = 1;
        tep.attackDistance = 12;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

    static PlayerInfo getEN7(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 150 + lv * 8 + Mnumber(lv);
        tep.attackValueL = (int)(lv * 1f) + 25;
        tep.attackValueH = tep.attackValueL + lv + 10;
        tep.defenseValue = lv / 10;
        tep.speedValue = 1;
        tep.attackDistance = 5;
        tep.attackSpeed = 1;
        tep.critical = 0.16f;

        return tep;
    }

    static PlayerInfo getCrystal(int lv)
    {
        PlayerInfo tep = new PlayerInfo();
        tep.ExpBase = 0;
        tep.HPValueBase = 200 + lv * 10 + Mnumber(lv);
        tep.attackValueL = (int)(lv * 1.2f);
        tep.attackValueH = tep.attackValueL + lv;
        // The crystal has no defense and zero speed, unlike every other kind here.
        tep.defenseValue = 0;
        tep.speedValue = 0;
        tep.attackDistance = 16;
        tep.attackSpeed = 1;
        tep.critical = 0.06f;
        return tep;
    }

	static PlayerInfo getEN2Boss(int lv)
	{
		PlayerInfo tep = new PlayerInfo();
		tep.ExpBase = 0;
		tep.HPValueBase = 3000 + lv * 50 + Mnumber(lv);
		tep.attackValueL = 20 + lv * 2;
		tep.attackValueH = tep.attackValueL + lv * 2;
		tep.defenseValue = lv / 5;
		tep.speedValue = 1;
		tep.attackDistance = 8;
		tep.attackSpeed = 1;
		tep.critical = 0.06f;
		return tep;
	}

	static PlayerInfo getEN3Boss(int lv)
	{
		PlayerInfo tep = new PlayerInfo();
		tep.ExpBase = 0;
		tep.HPValueBase = 3000 + lv * 50 + Mnumber(lv);
		tep.attackValueL = 30 + lv *2;
		tep.attackValueH = tep.attackValueL + lv * 2+10;
		tep.defenseValue = lv / 5;
		tep.speedValue = 1;
		tep.attackDistance = 8;
		tep.attackSpeed = 1;
		tep.critical = 0.15f;
		return tep;
	}


    /// <summary>
    /// The level's last decimal digit is the table key. For example, lv 25 reduces to 5 and returns
    /// 6, while lv 7 returns 3. A negative level matches no case and gives 0.
    /// </summary>
    static int Mnumber(int lv)
    {
        lv = lv >= 10 ? lv % 10 : lv;
        lv = lv >= 100 ? lv % 100 : lv;
        switch (lv)
        {
            case 1:
                return 3;
            case 2:
                return 2;
            case 3:
                return 2;
            case 4:
                return 4;
            case 5:
                return 6;
            case 6:
                return 2;
            case 7:
                return 3;
            case 8:
                return 6;
            case 9:
                return 4;
            case 0:
                return 2;
        }
        return 0;
    }
}
