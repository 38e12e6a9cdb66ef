/*
 * Sets up the paint materials on the car's renderers. On enable it adds the ambient occlusion
 * texture, sets the tail light intensity and turns the glow object on or off, all according to the
 * current main scene. The Change*Tone methods put a MaterialCustom's materialHigh into material
 * slot 0 of each renderer in a group. ChangeBodyTone also calls CubemapSwap and
 * ChangeRearviewTone, so the mirrors always follow the body paint. ChangeBodyLightValue writes one
 * shadow intensity to every renderer group except the tail lights and glow.
 */
using UnityEngine;

public class CarColorApplyConfiguration : MonoBehaviour {

	[Header("Ambient Occlusion del coche")]
	public Texture2D ambientOcclusion; 
	[Header("Referencias a los meshes que se pueden pintar")]
	public Renderer[] meshbody;
	public Renderer[] meshRearview;
	public Renderer[] rims;
	public Renderer[] window;
	public Renderer[] metalParts;
	public Renderer[] interior; 
	public Renderer tailLights;
	public Renderer glow;

	[Header("Sistema cubemaps")]
	public Renderer[] swapCubemap;
	public Texture cubemapInterior;
	public Texture cubemapExterior;
	public bool isDummy;


	/// <summary>
	/// Adds the AO first, so the materials already on the renderers get the occlusion texture
	/// before any scene-dependent tweaks.
	/// </summary>
	void OnEnable()
	{
		ApplyAO ();

		if(tailLights)
		{
			// In the workshop the tail light blue intensity is forced to 0. In other scenes it
			// comes from the CarStatus found on this object or a parent, and the value is left
			// unchanged if there is no CarStatus or carInfo.
			if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.WORKSHOP)
			{
				tailLights.material.SetFloat("_BlueIntensity", 0);
			}
			else
			{
				CarStatus carS = GetComponentInParent<CarStatus>();

				if(carS && carS.carInfo)
				{
					tailLights.material.SetFloat("_BlueIntensity", carS.carInfo.frontLightsValue);
				}
			}

		}

		if(glow)
		{
			// The glow object is active only in the main menu and hidden in every other scene.
			if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)
			{
				glow.gameObject.SetActive(true);
			}
			else
			{
				glow.gameObject.SetActive(false);
			}
			
		}


	}


	/// <summary>
	/// Adds the AO texture to slot 0 of the body, mirror and rim renderers. Windows, metal parts
	/// and interior get no AO. Null renderers are skipped.
	/// </summary>
	public void ApplyAO()
	{
		foreach(Renderer r in meshbody)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					// Renderer.materials returns a copy of the array, so the edited array is
					// assigned back to the renderer.
					Material[] newMat = r.materials;
					newMat[0].SetTexture("_AO", ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}
		
		foreach(Renderer r in meshRearview)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0].SetTexture("_AO",ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}

		foreach(Renderer r in rims)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0].SetTexture("_AO",ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}
	}


	/// <summary>
	/// Puts the body material into slot 0 of each body renderer, then swaps the reflection cubemap
	/// and repaints the mirrors with the same material.
	/// </summary>
	public void ChangeBodyTone(MaterialCustom bodyMaterial)
	{
		foreach(Renderer r in meshbody)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0]= bodyMaterial.materialHigh;

					// If materialHigh is null, the copied array is thrown away, so that renderer
					// keeps its current material.
					if(newMat[0] == null)
						continue;

					// The AO texture is set on the materialHigh asset itself before it is
					// assigned.
					newMat[0].SetTexture("_AO",ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}
		CubemapSwap();
		ChangeRearviewTone(bodyMaterial);
	}

	public void ChangeRearviewTone(MaterialCustom bodyMaterial)
	{
		foreach(Renderer r in meshRearview)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0]= bodyMaterial.materialHigh;

					if(newMat[0] == null)
						continue;

					newMat[0].SetTexture("_AO",ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}
	}


	/// <summary>
	/// Works like the body swap, but for the rims only; no cubemap or mirror step follows.
	/// </summary>
	public void ChangeRimsTone(MaterialCustom rimsMaterial)
	{
		foreach(Renderer r in rims)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0]=rimsMaterial.materialHigh;

					if(newMat[0] == null)
						continue;

					newMat[0].SetTexture("_AO",ambientOcclusion);			
					r.materials = newMat;
				}
			}
		}
	}

	/// <summary>
	/// Unlike the other tone methods, this one neither checks materialHigh for null nor sets AO.
	/// </summary>
	public void ChangeWindowsTone(MaterialCustom windowsMaterial)
	{
		foreach(Renderer r in window)
		{
			if(r != null)
			{
				if(r.materials != null)
				{
					Material[] newMat = r.materials;
					newMat[0]=windowsMaterial.materialHigh;		
					r.materials = newMat;
				}
			}
		}
	}

	/// <summary>
	/// Every group is reached through Renderer.material, which gives each renderer its own material
	/// instance; the one value is written to all six groups.
	/// </summary>
	public void ChangeBodyLightValue(float value)
	{
		foreach(Renderer r in meshbody)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}
		foreach(Renderer r in rims)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}
		foreach(Renderer r in meshRearview)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}
		foreach(Renderer r in metalParts)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}
		foreach(Renderer r in window)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}

		foreach(Renderer r in interior)
		{
			r.material.SetFloat("_ShadowIntensity",value);
		}

	}

	/// <summary>
	/// In the GAME scene the exterior cubemap is used; every other scene gets the interior one.
	/// </summary>
	void CubemapSwap()
	{
		if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME)
		{
			foreach(Renderer r in swapCubemap)
			{
				r.material.SetTexture("_ReflectionTex",cubemapExterior);
			}
		}
		else
		{
			foreach(Renderer r in swapCubemap)
			{
				r.material.SetTexture("_ReflectionTex",cubemapInterior);
			}
		}
	}
}
