/*
 * Fires EN6 balls at up to five living characters within 5 units of the current attack target,
 * giving each ball its own damage roll. It also plays attack sounds, and a death sound when the
 * object is disabled.
 */
using UnityEngine;

public class EN6Script : MonoBehaviour {
    public CharecterBaseScript charctbase;
	private Collider[] anyenemy1;
	public AudioClip[] attackSd;
	public GameObject EN6Ball;
	public AudioClip death;
	CharecterBaseScript tepchacter;
    BetterList<CharecterBaseScript> tats = new BetterList<CharecterBaseScript>();
	void Start () {
	}

	public void doAttackEn6(int flag)
	{
		// Nothing happens while the character's HP is at or below zero or while Global.iszhanting
		// is set.
		if (charctbase.HPValue > 0)
		{
			if (Global.iszhanting)
				return;
			if (flag == 1)
			{
				if (charctbase.attackObject != null)
				{
					anyenemy1 = Physics.OverlapSphere(charctbase.attackObject.transform.position, 5f, charctbase.FindLayer);
					int tepint = 0;
					tats.Clear();
					foreach (Collider obj in anyenemy1)
					{
						tepchacter = obj.GetComponent<CharecterBaseScript>();
						if (tepchacter != null)
						{
							if (tepchacter.HPValue > 0)
							{
								tats.Add(tepchacter);
								// The check runs after each add, so the counter goes 0 through 4;
								// the fifth living character is added and then the loop stops.
								if (tepint > 3)
								{
									break;
								}
								tepint = tepint + 1;
							}
						}

					}

					EN6ShootBall empin;
					float attval;
					foreach (CharecterBaseScript taect1 in tats)
					{
						empin = ((GameObject)Instantiate(EN6Ball, transform.position, Quaternion.identity)).GetComponent<EN6ShootBall>();
						attval = Random.Range(charctbase.attackValueL, charctbase.attackValueH);
						empin.init(taect1, attval, charctbase.isRgiht, gameObject);
					}
				}
			}
			else
			{
				NGUITools.PlaySound(attackSd[Random.Range(0, attackSd.Length)]);
			}
		}
	}
	void OnDisable()
	{
		// This runs on any disable, destruction included.
		NGUITools.PlaySound(death);
	}
}
