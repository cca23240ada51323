/*
 * Runs two independent flash cycles on four named SpriteRenderers, each timed from its own start
 * time.
 */
using UnityEngine;

namespace Ralvanor
{
	public class LightFlash : MonoBehaviour
	{
		float lightShow = 25f;
		float longShow = 35f;
		float shortShow = 0.2f;
		float longHide = 0.4f;
		float shortHide = 0.2f;
		
		GameObject bg;
		GameObject fg;
		GameObject mask;
		GameObject bgLight;

		private float oldTime;
		private float oldTimeLight;

		// Start is called before the first frame update
		void Start()
		{
			// All four objects must exist and carry SpriteRenderers, or Start and every Update
			// throw.
			bg = GameObject.Find("s1_night_bg_light");
			fg = GameObject.Find("s1_night_fg_light");
			mask = GameObject.Find("s1_night_mask");
			bgLight = GameObject.Find("s1_light_mask");

			SpriteRenderer dangerousBGFlash = bg.GetComponent<SpriteRenderer>();
			SpriteRenderer dangerousFGFlash = fg.GetComponent<SpriteRenderer>();
			SpriteRenderer dangerousFGMask = mask.GetComponent<SpriteRenderer>();
			SpriteRenderer lightFlash = bgLight.GetComponent<SpriteRenderer>();

			dangerousBGFlash.enabled = false;
			dangerousFGFlash.enabled = false;
			dangerousFGMask.enabled = true;
			lightFlash.enabled = false;

			oldTime = Time.time;
			oldTimeLight = Time.time;
		}

		// Update is called once per frame
		void Update()
		{

			SpriteRenderer dangerousBGFlash = bg.GetComponent<SpriteRenderer>();
			SpriteRenderer dangerousFGFlash = fg.GetComponent<SpriteRenderer>();
			SpriteRenderer dangerousFGMask = mask.GetComponent<SpriteRenderer>();
			SpriteRenderer lightFlash = bgLight.GetComponent<SpriteRenderer>();
			
			// The nested checks each overwrite the state, so the deepest threshold reached wins.
			// From the last reset, the light shows at 25 s, hides at 25.2, shows at 25.6, and
			// hides at 25.8, when its timer restarts.
			if(Time.time - oldTimeLight >= lightShow)
			{
				lightFlash.enabled = true;
				if(Time.time - oldTimeLight >= lightShow+shortHide)
				{
					lightFlash.enabled = false;
					if(Time.time - oldTimeLight >= lightShow+3*shortHide)
					{
						lightFlash.enabled = true;
						if(Time.time - oldTimeLight >= lightShow+4*shortHide)
						{
							lightFlash.enabled = false;
							oldTimeLight = Time.time;
						}
					}
				}
			}
			// The same scheme drives the background and foreground flash, with the mask doing the
			// opposite. They show at 35 s, hide at 35.4, show at 35.6, and hide at 35.8, when the
			// timer restarts.
			if(Time.time - oldTime >= longShow)
			{
				dangerousBGFlash.enabled = true;
				dangerousFGFlash.enabled = true;
				dangerousFGMask.enabled = false;
				if(Time.time - oldTime >= longShow+longHide)
				{
					dangerousBGFlash.enabled = false;
					dangerousFGFlash.enabled = false;
					dangerousFGMask.enabled = true;
					if(Time.time - oldTime >= longShow+longHide+shortShow)
					{
						dangerousBGFlash.enabled = true;
						dangerousFGFlash.enabled = true;
						dangerousFGMask.enabled = false;
						if(Time.time - oldTime >= longShow+longHide+shortShow+shortHide)
						{
							dangerousBGFlash.enabled = false;
							dangerousFGFlash.enabled = false;
							dangerousFGMask.enabled = true;
							oldTime = Time.time;
						}
					}
				}
			}

		}

	}
}
