/*
 * Tutorial picker screen: a clicked entry's list position becomes the world index, global flags
 * are set, and the interlude scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITutorialSelect : NewUIBase
{
	public List<UISelectTutorialEntry> uiTutorialEntrys;

	public UIScrollView tutorialListView;

	public override void Show()
	{
		base.Show();
		tutorialListView.ResetPosition();

		Platform.ShowFeatureView(Platform.Feature.Play);
	}

	public override void Hide()
	{
		base.Hide();
		Platform.CloseFeatureView();
	}

	public void SelectWorld(UISelectTutorialEntry entry)
	{
		// An entry not in the list is ignored, with no sound.
		for (int i = 0; i < uiTutorialEntrys.Count; i++)
		{
			if (uiTutorialEntrys[i] == entry)
			{
				MonoInstance<ButtonSoundController>.instance.Play();
				EnterTutorial(i);
				break;
			}
		}
	}

	public void EnterTutorial(int index)
	{
		// The list position is the world ID: the third entry gives world 2.
		GlobalData.worldID = index;
		GlobalData.interludeType = GlobalData.InterludeType.ToGame;
		GlobalData.isTutorial = true;

		// The globals are set before loading so the interlude scene can read them.
		Application.LoadLevel("interlude");

		Platform.CloseFeatureView();
	}
}
