/*
 * A pickup coin. get credits 25 coins to Global.Coins, plays the pickup sound and floats the coin
 * 6 to 8 units up. It then scales the coin to 3x while stepping its alpha through 0.8, 0.3, 0.15
 * and 0, and destroys it.
 */
using UnityEngine;
using System.Collections;

public class coin : MonoBehaviour {
	// Use this for initialization
    IEnumerator Start () {
        // Cache the sprite's colour so the fade in get keeps its RGB and changes only alpha.
        tcolor = thissprie.color;
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f,0.5f));
	}
    Color tcolor;
    IEnumerator get()
    {
        gameObject.layer = 0;
        Global.Coins += 25;
        NGUITools.PlaySound(Global.SdPikeupCoin);
        iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y + UnityEngine.Random.Range(6f, 8f), transform.position.z), 0.5f);

        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(gameObject, new Vector3(3f, 3f,1f), 0.4f);
        thissprie.color = new Color(tcolor.r, tcolor.g, tcolor.b, 0.8f);
        yield return new WaitForSeconds(0.1f);
        thissprie.color = new Color(tcolor.r, tcolor.g, tcolor.b, 0.3f);
        yield return new WaitForSeconds(0.1f);
        thissprie.color = new Color(tcolor.r, tcolor.g, tcolor.b, 0.15f);
        yield return new WaitForSeconds(0.1f);
        thissprie.color = new Color(tcolor.r, tcolor.g, tcolor.b, 0f);
        Destroy(gameObject);
    }

    public tk2dSprite thissprie;
}
