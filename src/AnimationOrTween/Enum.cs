using RestKit;
using System.Xml.Serialization;
 

/// <summary>
/// The order type given to a selected unit.
/// </summary>
public enum PikedType{
	None=0,
	Horse=1,
	Stop=2,
	Follow=3,
	Attack=4,
	Occupy=5,
	Assist=6,
	RallyPoint = 7,
	Heal = 8
}
/// <summary>
/// Gate is set apart at 101 and None at 10000, so both stay clear of the ordinary buildings
/// numbered 0 to 5.
/// </summary>
public enum BulidingEnum{
	Farm = 0,
	Temple = 1,
	Well = 2,
	Crystal = 3,
	Lantern = 4,
	Arsenal = 5,
	Gate = 101,
	None = 10000
}
public enum AIState {
	GoRallyPoint = 0,
    GoOccupy = 1,
	GoAttack = 2,
	None = 3,
}
#region ITextEventInterface
/// <summary>
/// ITapjoyEvent interface.
/// The interface that must be implemented to listen for TapjoyEvent events.
/// </summary>
public interface ITapjoyEvent
{
	/// <summary>
	/// Sends the state change succeeded.
	/// </summary>
	void SendEventSucceeded( TapjoyEvent tapjoyEvent, bool contentIsAvailable);

	/// <summary>
	/// Sends the state change failed.
	/// </summary>
	void SendEventFailed( TapjoyEvent tapjoyEvent, string error);
}
#endregion
/// <summary>
/// Ids are grouped by hundreds: heroes 0 to 2, soldiers 10 to 12, then enemies by tier at 100, 200
/// and 300. In each tier, ids ending in 8 are bosses, although EN7 is 309. None is -1.
/// </summary>
public enum CharecterEnum{
	None = -1,
	Avery = 0,
	Aaron=1,
	Jessie=2,
	Swordsman=10,
	Cavalry=11,
	HammerThrower=12,
	EN1 = 100,
	EN2 = 101,
	EN3 = 102,
	EN1Boss=108,
	EN1Boss2 = 109,
	EN4 = 201,
	EN5 = 202,
	EN2Boss=208,
	EN6 = 301,
	EN3Boss=308,
	EN7 = 309,
	Crystal = 10000
}
public enum Senses{
	index = 0,
	loadingSense = 1,
	battle = 2,
	upgrade = 3,
	devloper = 4,
	/// <summary>
	/// continu is 100, set well away from the scene ids 0 to 4.
	/// </summary>
	continu = 100
}
public enum Language{
	English=0,
	Chinese=1
}
public enum TeamEnum{
	A = 0,
	B = 1,
	C = 2,
	D=3,
	Z = 4
}

namespace AnimationOrTween 
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}// namespace AnimationOrTween
namespace AnimationOrTween
{	//控制触发条件
	/// <summary>
	/// The input events that can fire a tween.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
	public enum DisableCondition
	{
		/// <summary>
		/// Values follow Direction: -1 disables after reverse play and 1 after forward play.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
