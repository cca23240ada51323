/*
 * Screen helpers: one reports the current monitor's aspect ratio, the other switches fullscreen to
 * a 16:9 resolution if the monitor lists one and otherwise keeps the current one.
 */
using AC;
using UnityEngine;

namespace Ralvanor
{
	public class ScreenManager : MonoBehaviour
	{
		public static float getScreenRatio()
		{
			// Float division, so 1920×1080 gives about 1.7777778; integer division would give 1.
			return (float)Screen.currentResolution.width/Screen.currentResolution.height;
		}
		public static bool changeResolution()
		{
			Resolution[] possibleResolutions = Screen.resolutions;
			Resolution supposedResolution = Screen.currentResolution;
			
			foreach(Resolution r in possibleResolutions)
			{
				Debug.Log("checked resolution: "+r);
				Debug.Log("checked resolution: "+(float)r.width/r.height);
				Debug.Log("checked resolution: "+1.7777778f);
				
				float ratio = (float)r.width/r.height;
				
				// Exact float equality against the literal, which 1920×1080 and 1280×720 both
				// give. The last match in Screen.resolutions order wins.
				if(ratio == 1.7777778f)
				{
					supposedResolution = r;
				}
			}
			
			if(supposedResolution.width != Screen.currentResolution.width || supposedResolution.height != Screen.currentResolution.height)
			{
				Debug.Log("best resolution: "+supposedResolution);
			}
			else
			{
				Debug.Log("No 16/9 resolution found, stay on current resolution: "+supposedResolution);
			}
			
			// Applied fullscreen even when no 16:9 entry was found, and true is returned in both
			// cases.
			Screen.SetResolution(supposedResolution.width, supposedResolution.height, true);
			Debug.Log("new resolution: "+supposedResolution.width+"/"+supposedResolution.height);
			return true;
		}
	}
}
