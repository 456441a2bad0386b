/*
 * Copies the sprite and prefabs set on this component in the inspector into the matching static
 * fields of Global, so other scripts can spawn hit effects, damage and heal text, projectiles and
 * unit prefabs without their own references. Fields left unassigned in the inspector are copied as
 * null.
 */
using UnityEngine;

public class EFFicet : MonoBehaviour {
  public tk2dSprite jiantou;
  public GameObject BeHitTextMesh;
  public GameObject AddBloodTextMesh;
  public GameObject CFXM2_Blood;
  public GameObject CFXM_Hit_A_Red;
  public GameObject CFXM_Hit_A_RedRandomText;
  public GameObject CFXM2_BloodBaoji;
  public GameObject CFXM2_EnemyDeathLittle;
  public GameObject CFXM2_PowerAura;
  public GameObject Swordsman;
  public GameObject CFXM2_Born;
  public GameObject Hammerwuqi;
  public GameObject HammerThrower;
  public GameObject Cavalry;
  public GameObject fireBallBase;
  public GameObject CFXM_SmallExplosion;
  public GameObject CFXM_SmallExplosion_text;
  public GameObject CFXM_ElectricityBall;
  public GameObject CFXM_ElectricityBolt;
  public GameObject CFXM_ElectricityBolt_Text;
  public GameObject CFXM_Slash;
  public GameObject CFXM_Slash_Text;
  public GameObject AddBlood;
  public GameObject baijiText;
  private GameObject teptest;
  /// <summary>
  /// Awake runs before any Start in the same scene load, so scripts that spawn these effects from
  /// Start find the Global fields already set.
  /// </summary>
  private void Awake() {
    Global.jiantou = this.jiantou;
    Global.BeHitTextMesh = this.BeHitTextMesh;
    Global.AddBloodTextMesh = this.AddBloodTextMesh;
    Global.CFXM2_Blood = this.CFXM2_Blood;
    Global.CFXM_Hit_A_Red = this.CFXM_Hit_A_Red;
    Global.CFXM_Hit_A_RedRandomText = this.CFXM_Hit_A_RedRandomText;
    Global.CFXM2_BloodBaoji = this.CFXM2_BloodBaoji;
    Global.CFXM2_EnemyDeathLittle = this.CFXM2_EnemyDeathLittle;
    Global.CFXM2_PowerAura = this.CFXM2_PowerAura;
    Global.Swordsman = this.Swordsman;
    Global.CFXM2_Born = this.CFXM2_Born;
    Global.Hammerwuqi = this.Hammerwuqi;
    Global.HammerThrower = this.HammerThrower;
    Global.Cavalry = this.Cavalry;
    Global.fireBallBase = this.fireBallBase;
    Global.CFXM_SmallExplosion = this.CFXM_SmallExplosion;
    Global.CFXM_SmallExplosion_text = this.CFXM_SmallExplosion_text;
    Global.CFXM_ElectricityBall = this.CFXM_ElectricityBall;
    Global.CFXM_ElectricityBolt = this.CFXM_ElectricityBolt;
    Global.CFXM_ElectricityBolt_Text = this.CFXM_ElectricityBolt_Text;
    Global.CFXM_Slash = this.CFXM_Slash;
    Global.CFXM_Slash_Text = this.CFXM_Slash_Text;
    Global.AddBlood = this.AddBlood;
    Global.baijiText = this.baijiText;
  }
}
