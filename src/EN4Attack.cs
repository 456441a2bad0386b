using UnityEngine;

public class EN4Attack : MonoBehaviour {
	public CharecterBaseScript chart;
	public GameObject head;
	public GameObject boom;
	public AudioClip[] go;
	public AudioClip scream0;
	public AudioClip scream;
	public AudioClip bomb;
	public AudioClip death;
	private Camera cam;
	private Collider[] anyenemy1;
	private float tepattackval;
	void Start () {
		// The Camera1 object must exist at start, because its parent is what the explosion shakes.
		cam = GameObject.Find("Camera1").GetComponent<Camera>();
	}

	public void todoEN4Attack(int flag)
	{
		if (flag == 0)
		{
			anyenemy1 = Physics.OverlapSphere(transform.position, 8f, chart.FindLayer);
			if (anyenemy1.Length > 0)
			{
				// Damage is rolled once for all targets. For example, a roll of 15 plus damage 5
				// gives 20, and a damageLv of 0.5 raises that to 30.
				tepattackval = Random.Range(chart.attackValueL, chart.attackValueH) + chart.damage;
				if (chart.damageLv != 0)
					tepattackval = tepattackval + tepattackval * chart.damageLv;
				foreach (Collider obj in anyenemy1)
				{
					CharecterBaseScript tep = obj.GetComponent<CharecterBaseScript>();
					if (tep != null)
					{
						if (tep.HPValue > 0)
						{
							float tepjuli = Vector3.Distance(transform.position, obj.transform.position);
							if (tepjuli > 6)
								tepjuli = 6;
							float tepshanghai = ((8 - tepjuli + 2) / 8) * tepattackval;
							tep.behit(tepattackval, gameObject, Global.CFXM_Hit_A_Red, chart.resist);
						}
					}
				}
			}
			iTween.ShakePosition(cam.transform.parent.gameObject, new Vector3(1f, 1f, 1f), 0.68f);
			if (Global.SoundEff)
				AudioSource.PlayClipAtPoint(bomb, transform.position);
			Instantiate(boom, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		else if (flag == 1)
		{
			if (Global.SoundEff)
				audio.PlayOneShot(scream);
		}
		else
		{
			if (Global.SoundEff)
				audio.PlayOneShot(scream0);
		}
	}

	public void playgoSound()
	{
		if (Global.SoundEff)
		{
			// With ints, Random.Range(0, 2) yields only 0 or 1, so go needs at least two clips.
			int flag = Random.Range(0, 2);
			if (flag == 0)
				audio.PlayOneShot(go[0]);
			else
				audio.PlayOneShot(go[1]);
		}
	}

	public void playen4deateh()
	{
		if (Global.SoundEff)
		{
			audio.Stop();
			audio.PlayOneShot(death);
		}
	}

}
