/*
 * Declares plain value enums for character status, equipment slots, items, resist kinds, shop and
 * equipment views, ad view types and sizes, and item slot locations. None of them holds behavior,
 * so each value's meaning comes from the code that stores or switches on it. Explicit numbers fix
 * each member's value regardless of where it sits in the list.
 */
using UnityEngine;

public enum CharecterStatusEnum{
	Idle = 0,
	Run = 1,
	Attack = 2,
	Behit=3,
	Death=4,
	Selected=5,
	Occupy = 6,
}
/// <summary>
/// JewL and JewR are separate members at 3 and 4, with Jew as a third member at 5.
/// </summary>
public enum ItemType_Enmum{
	head=0,
	cloth=1,
	weapon=2,
	JewL=3,
	JewR=4,
	Jew = 5
}
/// <summary>
/// Item ids are grouped by thousands: co_ clothing below 1000, Wp_ weapons in the 1000s, Ri_ rings
/// in the 2000s and Ne_ necklaces in the 3000s. Integer division by 1000 gives the group, e.g.
/// Ri_Dragon_s_Vigor 2017 / 1000 = 2.
/// </summary>
public enum Item_Enmum{
	None=0,
	co_RoseElvenDress=1,
	co_Violetarmor=2,
	co_Skyarmor=3,
	co_FlowerFairyDress=4,
	co_Guardianarmor=5,
	co_Templararmor=6,
	co_CottonCoat=7,
	co_CrystalCloak = 9,
	co_MithrilArmor=10,
	co_LeatherArmor=11,
	co_ArmorofHonor=12,

	/// <summary>
	/// The listing is not in numeric order: 20 and 21 come before 14, 15, 17, 18 and 13. Only the
	/// explicit values count, and 8, 16 and 19 are not used among the clothing ids.
	/// </summary>
	co_EnhancedLeatherArmor=20,
	co_HeavyArmor=21,
	co_ParkourJacket=14,
	co_ElvenRobe=15,

	co_ArmoroftheMaster=17,
	co_HolyRobe=18,
	co_CloakoftheImmortal=13,
	//weapon
	Wp_WoodenSword=1000,
	Wp_Longsword=1001,
	Wp_Sword_of_Energy=1002,
	Wp_Fury_Blade=1003,
	Wp_Cleric_spike=1004,
	Wp_Sword_of_Howl=1005,
	Wp_Fate_Forged=1006,
	Wp_Stormbringer=1007,
	Wp_Colossus_Blade=1008,
	Wp_Oakwood_Staff=1010,
	Wp_Crystal_Staff=1011,
	Wp_Emerald_Staff=1012,
	Wp_Staff_of_Cruel=1013,
	Wp_Blesed_Staff=1014,
	Wp_Holy_Staff=1015,
	Wp_Staff_of_the_Just=1016,
	Wp_The_Eye_of_Phoenix=1017,
	Wp_Obsidian=1020,
	Wp_Psychic_Crystal=1021,
	Wp_Stone_of_Conviction=1022,
	Wp_Runestone=1023,
	Wp_Devil_Star=1024,
	//Ring
	Ri_Ring_of_Protection=2000,
	Ri_Ceremonial_Ring=2002,
	Ri_Thunder_Ring=2003,
	Ri_Dark_Skull=2005,
	Ri_Raven_Frost=2006,
	Ri_Atma_s_Ring=2008,
	Ri_Ring_of_Speed=2009,
	Ri_Marathon_Ring=2012,
	Ri_Shielding_Ring=2013,
	Ri_Midnight_Undead=2015,
	Ri_Ring_of_Glory=2016,
	Ri_Dragon_s_Vigor=2017,
	Ri_Ring_of_Boost=2019,
	Ri_Dragon_Claw=2020,
	Ri_Flame_Ring=2021,
	Ri_Ring_of_Shadows=2022,
	//Necklace
	Ne_Beast_bone_necklace=3000,
	Ne_Necklace_of_Life=3001,
	Ne_Necklace_of_Agility=3002,
	Ne_Necklace_of_Light=3003,
	Ne_Iron_Necklace=3004,
	Ne_Acolyte_Necklace=3005,
	Ne_Homunculus_s_Necklace=3006,
	Ne_Guard_Necklace=3007,
	Ne_Homunculus_Star=3008,
	Ne_Crescent_Moon=3009,
	Ne_Warrior_Necklace=3010,
	Ne_Ruby_Necklace=3011,
	Ne_The_Cat_s_Eye=3012,
	Ne_Dragon_heart=3013,
	Ne_Jade_Necklace=3014
		
}
public enum Resist{
	Physical=0,
	Magic=1,
}
/// <summary>
/// None is 100, well clear of Shop 0 and Equipment 1.
/// </summary>
public enum EquipmentAndShopStaus{
	Shop=0,
	Equipment=1,
	None=100,
}
public enum TapjoyViewType{
	OFFERWALL=		0,
	FULL_SCREEN_AD=	1,
	DAILY_REWARD_AD=2,
	VIDEO_AD=		3
}
public enum TapjoyDisplayAdSize{
	/// <summary>
	/// Each size keeps its pixel dimensions as a Description attribute string that can be read
	/// through reflection, while the numeric value is only 0 to 2.
	/// </summary>
	[global::System.ComponentModel.Description("320x50")]
	SIZE_320X50=	0,
	[global::System.ComponentModel.Description("640x100")]
	SIZE_640X100=	1,
	[global::System.ComponentModel.Description("768x90")]
	SIZE_768X90=	2
}
public enum ItemSlotEnum{
	Store=0,
	Pack=1,
	Hero=2,
}
