/*
 * Singleton holding the scene's light pillars, hiding or showing each one in turn and skipping
 * empty array slots.
 */
using UnityEngine;
using jalriNor.Unity;

public class LightPillarInfo : SingletonComponent<LightPillarInfo> 
{
	public LightPillarRotate[] lightPillars;
	public void HideAll()
	{
		for(int i=0;i<lightPillars.Length;i++)
		{
			if(lightPillars[i]!=null)
			{
				lightPillars[i].transform.UIHide ();
			}
		}
	}
	public void Show()
	{
		for(int i=0;i<lightPillars.Length;i++)
		{
			if(lightPillars[i]!=null)
				lightPillars[i].Show ();
		}
	}
}
