/*
 * Shows full-screen effects for buffs and for hits as two independent channels, each with its own
 * root object, Animation, three sprites and timestamp. Each PlayAnimScreenEffect overload
 * activates its root, plays one named clip, enables one sprite and disables the other two, then
 * records the TimeManager time. Update hides a root once more than DURATION has passed since that
 * channel's last call, so repeated calls keep it visible. PlayHurtAnim restarts a separate alpha
 * tween that has no timer.
 */
using UnityEngine;
/// <summary>
/// UI加减魔法屏幕特效
/// </summary>
public class UIGainMagic : MonoBehaviour {
	
	#region 定义

	
	private const float DURATION		= 3f;			// 持续时间
	public  	 GameObject gameObjectGainFx = null;	// 增益屏幕特效
	public		 string	  animHeal;
	public		 string	  animDefence;
	public		 string	  animHypnosis;
	public		 string	  animPoison;
	public		 string	  animHemophagia;
	public		 string	  animHagMagic;
	public		 Animation gainScreenAnimation;
	public		 UISprite  imgHeal		= null;
	public		 UISprite  imgDefence	= null;
	public		 UISprite  imgHypnosis	= null;
	
	public 	    GameObject gameObjectHurtFx = null;// 受击屏幕特效
	public		 UISprite  imgPoison	= null;
	public		 UISprite  imgHemophagia= null;
	public		 UISprite  imgHagMagic	= null;
	public		 Animation hurtScreenAnimation;
	public		 TweenAlpha	hurtTweener;
	/// <summary>
	/// Time of the latest gain call; Update measures the three-second window from it.
	/// </summary>
	private		 float 	   gainTimeFlag	= 0f;		// 时间戳
	private		 float	   hurtTimeFlag	= 0f;
	#endregion;
	
	
	#region 协议方法
	/// <summary>
	/// 初始化时隐藏屏幕特效
	/// </summary>
	private void Start()
	{
		// Both roots start hidden, and Update only checks the roots that are active.
		gameObjectGainFx.SetActiveRecursively(false);
		gameObjectHurtFx.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 按帧来处理特效(统一出口,定时停止特效播放)
	/// </summary>
	private void Update()
	{
		// With a stamp of 10.0, the root stays visible until the first frame where the time
		// exceeds 13.0.
		if (gameObjectGainFx.active && MonoInstance<TimeManager>.instance.time - gainTimeFlag > DURATION)
		{
			gameObjectGainFx.SetActiveRecursively(false);
		}
		
		if ( gameObjectHurtFx.active && MonoInstance<TimeManager>.instance.time - hurtTimeFlag > DURATION)
		{
			gameObjectHurtFx.SetActiveRecursively(false);
		}
			
	}
	
	#endregion; // 协议方法
	
	/// <summary>
	/// 播放屏幕动画效果 (再屏幕上添加对应的增加的魔物效果)
	/// </summary>
	//  <param name="type">
	/// A <see cref="GainType"/>
	/// </param>
	/// 
	public void PlayAnimScreenEffect( GainType type)
	{
		gameObjectGainFx.SetActiveRecursively(true);
		// For any other GainType, the root is still activated and the timer restarted, but the
		// sprites keep their previous states.
		switch(type)
		{
			case GainType.Heal : 
					gainScreenAnimation.Play(animHeal);
					imgHeal.enabled = true;
					imgDefence.enabled = false; 
					imgHypnosis.enabled = false;
					break;
			case GainType.Defence :
					gainScreenAnimation.Play(animDefence);
					imgHeal.enabled = false;
					imgDefence.enabled = true;
					imgHypnosis.enabled = false;
					break;
			case GainType.Hypnosis :
					gainScreenAnimation.Play(animHypnosis);
					imgHeal.enabled = false;
					imgDefence.enabled = false;
					imgHypnosis.enabled = true;
					break;
		}
		// The stamp is taken after activation, so calling again while the effect is visible
		// restarts the three-second window.
		gainTimeFlag = MonoInstance<TimeManager>.instance.time;
	}
	
	/// <summary>
	/// 播放屏幕动画效果2 (再屏幕添加对应的被魔物攻击的效果)
	/// </summary>
	//  <param name="type">
	/// A <see cref="ProjectileType"/>
	/// </param>
	/// 
	
	public void PlayAnimScreenEffect( ProjectileType type )
	{
		gameObjectHurtFx.SetActiveRecursively(true);
		switch(type)
		{
			case ProjectileType.Poison :
					hurtScreenAnimation.Play(animPoison);
					imgPoison.enabled = true;
					imgHemophagia.enabled = false;
					imgHagMagic.enabled = false;
					break;
			case ProjectileType.Vampire : 
					hurtScreenAnimation.Play(animHemophagia);
					imgPoison.enabled = false;
					imgHemophagia.enabled = true;
					imgHagMagic.enabled = false;
					break;
			case ProjectileType.HagMagic :
					hurtScreenAnimation.Play(animHagMagic);
					imgPoison.enabled = false;
					imgHemophagia.enabled = false;
					imgHagMagic.enabled = true;
					break;
		}
		hurtTimeFlag = MonoInstance<TimeManager>.instance.time;
	}

	/// <summary>
	/// 播放受击动画特效
	/// </summary>
	public void PlayHurtAnim(){
		// Resetting first makes a new hit replay from the starting alpha even if the tween is
		// mid-play.
		hurtTweener.ResetToBeginning();
		hurtTweener.PlayForward();
	}
}
/// <summary>
/// 贴图分组ID实体类
/// </summary>
[System.Serializable]
public class TextureIDEntry{
	/// <summary>
	/// Serializable, so Unity can show these pairs in the inspector.
	/// </summary>
	public int id;
	public string spriteName;
}

//提示信息
public class MessageUnion{
	public string message;
	public bool   showHint;
	
	/// <summary>
	/// Pairs the message text with whether it is shown as a hint.
	/// </summary>
	public MessageUnion(string message, bool showHint){
		this.message = message;
		this.showHint = showHint;
	}
}
