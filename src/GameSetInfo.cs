/*
 * Works out the effective channel volumes as master × channel, with both settings read as
 * percentages. Example: master 100 and UI 25 give 1 × 0.25 = 0.25.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine;
public class GameSetInfo : GameMusicMonoSingleTon<GameSetInfo>
{
	public void FN_Init()
	{

	}


	public float Music_Effect()
	{
		return CommonDefine.System_Setting_Sound.Main_Sound_Value/100f*(CommonDefine.System_Setting_Sound.Effect_Sound_Value/100f);
	}


	public float Music_UI()
	{
		return  CommonDefine.System_Setting_Sound.Main_Sound_Value/100f*(CommonDefine.System_Setting_Sound.UI_Sound_Value/100f);
	}

	public float Music_BGM()
	{
		return  CommonDefine.System_Setting_Sound.Main_Sound_Value/100f*(CommonDefine.System_Setting_Sound.BGM_Value/100f);
	}

}
