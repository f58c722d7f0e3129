using UnityEngine;

/// <summary>
/// On the scene's directional light: it casts soft shadows while the Shadow setting is on. It takes
/// the saved setting when it starts (the load-time event is raised before the scene exists), then
/// follows CT_Event.SetShadow.
/// </summary>
public class CT_ShadowLight : MonoBehaviour {

	public Light mLight;

	void OnEnable() {
		CT_Event.OnChangeSetting_Shadow_E += SetShadow;
	}

	void OnDisable() {
		CT_Event.OnChangeSetting_Shadow_E -= SetShadow;
	}

	void Start() {
		SetShadow(CT_GameManager.Instance.PlayerProgress.Setting_Shadow);
	}

	void SetShadow(bool isOn) {
		mLight.shadows = isOn ? LightShadows.Soft : LightShadows.None;
	}
}
