/*
 * Applies a fighter's appearance from a PlayerBean or from one profile item. Hair and the two huzi
 * parts are prefabs instantiated under mountPoint and cached, and setting one replaces the earlier
 * instance. Trunks and gloves swap materials loaded from Resources. Tattoos set textures on the
 * body renderer's second material, placed with offset and tiling taken from tattoo config. Skin
 * colour goes to the body's first material and to the face. The hair colour is also applied to
 * both huzi parts.
 */
using UnityEngine;
using jalriNor.Unity;
using brinenor.unity.extension;
using Manager;
namespace Player
{
	public class PlayerDecor : BaseMonoBehaviour
	{

		//cache

		public Transform mountPoint;

		public Renderer bodyRenderer;
		public Renderer trunkRenderer;
		public Renderer gloveRenderer;
		public Renderer faceRenderer;

		/// <summary>
		/// Current instances of the attached parts; each setter destroys the old one, so at most
		/// one of each kind is mounted.
		/// </summary>
		private Transform cachedHair;
		private Transform cachedHuziUp;
		private Transform cachedHuziDown;

		public Transform dirLeft, dirRight;

        public void SetAll(PlayerBean bean)
        {
            // Hair and huzi are created before the colours are set, so the hair colour applied at
            // the end reaches every part just created.
            SetHair(bean.hair,bean);
            SetHuziUp(bean.huzi_up, bean);
            SetHuziDown(bean.huzi_down, bean);
            SetTrunck(bean.trunks);
            SetGlove(bean.glove);
            SetTattooArm(bean.tattoo_shoubi);
            SetTattooFront(bean.tattoo_front); 
            SetTattooBack(bean.tattoo_back);

            SetHairColor(bean);
            SetSkinColor(bean);
        }
        
		public void SetHair(string hairID, PlayerBean playerBean)
		{
			if (cachedHair != null)
			{
				// DestroyImmediate removes the old part at once, before the new one is attached in
				// the same call.
				DestroyImmediate(cachedHair.gameObject);
				cachedHair = null;
			}
			cachedHair = Attach("Decor/hair/" + hairID);
			SetHairColor(playerBean);
		}

        public void SetHuziUp(string name, PlayerBean player)
        {
            if (cachedHuziUp != null)
            {
                DestroyImmediate(cachedHuziUp.gameObject);
                cachedHuziUp = null;
            }
            cachedHuziUp = Attach("Decor/huzi_up/" + name);
            // The huzi parts take the colour configured for the player's hair colour.
            var color = SdConfig.Instance.hairColor.GetColor(player.hair_color);
            SetHuziUpColor(color);
        }

        void SetHuziUpColor(Color color)
        {
            if (cachedHuziUp != null)
            {
                cachedHuziUp.GetComponent<Renderer>().material.color = color;
            }
        }

        public void SetHuziDown(string name, PlayerBean player)
        {
            if (cachedHuziDown != null)
            {
                DestroyImmediate(cachedHuziDown.gameObject);
                cachedHuziDown = null;
            }
            cachedHuziDown = Attach("Decor/huzi_down/" + name);
            var color = SdConfig.Instance.hairColor.GetColor(player.hair_color);
            SetHuziDownColor(color);
        }
        void SetHuziDownColor(Color color)
        {
            if (cachedHuziDown != null)
            {
                cachedHuziDown.GetComponent<Renderer>().material.color = color;
            }
        }

        private Transform Attach(string prefabPath)
		{
			// The new part sits at mountPoint's origin with zero local rotation and takes
			// mountPoint's layer.
			var decor = GameObjectHelper.Initiate(prefabPath).transform;
			decor.parent = mountPoint;
			decor.localPosition = Vector3.zero;
			decor.localEulerAngles = Vector3.zero;
			GameObjectHelper.SetLayer(decor, mountPoint.gameObject.layer, true);
			return decor;
		}


		public void SetTrunck(string name)
		{
            string path = string.Format("Decor/Trunks/{0}",name);
            // The part name picks the material file from a per-part Resources folder.
            trunkRenderer.material = Resources.Load<Material>(path);
		}

		public void SetGlove(string name)
		{
			gloveRenderer.material = Resources.Load<Material>("Decor/Glove/" +name);
		}

		public void SetTattooFront(string name)
		{
			// A name ending in "00" clears this tattoo. Otherwise the texture comes from DecorPool
			// and SetTattooPos places it; all tattoo slots use the body renderer's second
			// material.
			if (name.EndsWith("00"))
			{
				bodyRenderer.materials[1].SetTexture("_TattooFront", null);
			}
			else
			{
				bodyRenderer.materials[1].SetTexture("_TattooFront", DecorPool.Instance.GetTexture(string.Format("Decor/tattoo_front/{0}",name)));
				SetTattooPos(name, "_TattooFront", bodyRenderer.materials[1]);
			}
		}
		public void SetTattooBack(string name)
		{
			if (name.EndsWith("00"))
			{
				bodyRenderer.materials[1].SetTexture("_TattooBack", null);
			}
			else
			{
				bodyRenderer.materials[1].SetTexture("_TattooBack", DecorPool.Instance.GetTexture(string.Format("Decor/tattoo_back/{0}",name)));
				SetTattooPos(name, "_TattooBack", bodyRenderer.materials[1]);
			}
		}
		public void SetTattooArm(string name)
		{
			if (name.EndsWith("00"))
			{
				bodyRenderer.materials[1].SetTexture("_TattooArm", null);
			}
			else
			{
                bodyRenderer.materials[1].SetTexture("_TattooArm", DecorPool.Instance.GetTexture(string.Format("Decor/tattoo_arm/{0}", name)));
				SetTattooPos(name, "_TattooArm", bodyRenderer.materials[1]);
			}
		}

		public void SetSkinColor(PlayerBean bean)
		{
			var bodyColor = SdConfig.Instance.skinColor.GetBodyColor(bean.skin_color);
			var faceColor = SdConfig.Instance.skinColor.GetFaceColor(bean.skin_color);
			SetSkinColor(bodyColor, faceColor);
		}

		public void SetSkinColor(Color bodyColor, Color faceColor)
		{
			// Skin uses the body's first material, while tattoos use the second.
			bodyRenderer.materials[0].color = bodyColor;
			faceRenderer.material.color = faceColor;
		}

		public void SetHairColor(PlayerBean bean)
		{
			var color = SdConfig.Instance.hairColor.GetColor(bean.hair_color);
			SetHairColor(color);
		}

		public void SetHairColor(Color color)
		{
			// Without hair, the huzi colours are not refreshed here either; the huzi setters
			// colour their own parts when they create them.
			if (cachedHair == null)
			{
				Debug.Log("null");
				return;
			}
			cachedHair.GetComponent<Renderer>().material.color = color;
			SetHuziUpColor(color);
			SetHuziDownColor(color);
		}

		private void SetTattooPos(string name, string propertyName, Material material)
		{
			// When an id has no tattoo config entry, the texture keeps the offset and tiling it
			// had before.
			var bean = SdConfig.Instance.shTattoo.GetBean(name);
			if (bean == null)
			{
				print(name + " is null");
				return;
			}
			material.SetTextureOffset(propertyName, new Vector2(bean.offsetX, bean.offsetY));
			material.SetTextureScale(propertyName, new Vector2(bean.tilingX, bean.tilingY));
		}
		
	    public void SetProfile(ProfileBean bean, PlayerBean player)
	    {
	        // Part names not listed here change nothing.
	        switch (bean.part)
	        {
                case "Glove": SetGlove(bean.id);break;
                case "Hair": SetHair(bean.id, player);break;
                case "Huzi_down": SetHuziDown(bean.id, player);break;
                case "Huzi_up": SetHuziUp(bean.id, player); break;
                case "Tattoo_arm": SetTattooArm(bean.id);break;
                case "Tattoo_back": SetTattooBack(bean.id);break;
                case "Tattoo_front": SetTattooFront(bean.id);break;
                case "Trunks": SetTrunck(bean.id);break;
	        }
	    }
	}
}
