/*
 * Caches the player's particle effects and effect objects, found by child path under PlayerEffect
 * plus two under the Main Camera object, and registers itself on GameDataManager so other code can
 * reach them. PlayGiddyEffect moves the giddy effect onto the character's head the first time it
 * is called, and after that only switches it on or off.
 */
using UnityEngine;

public class CharacterEffectController : MonoBehaviour
{

    /// <summary>
    /// Public so other code can play these; any values set in the Inspector are replaced in Start.
    /// </summary>
    public ParticleSystem getCrystalEff;
    public ParticleSystem getHongbaoEff;
    public ParticleSystem getPropEff;
    public ParticleSystem getCoin1;
    public ParticleSystem getCoin2;
    public ParticleSystem getCoin1_1;

    public ParticleSystem getCoin2_1;

    public ParticleSystem getCoin1_2;

    public ParticleSystem getCoin2_2;

    public ParticleSystem getAcceleratingRibbon1;
    public ParticleSystem getAcceleratingRibbon2;

    public ParticleSystem hitNpc;
    public ParticleSystem ghostEndEffect;
    /// <summary>
    /// Used only by PlayGiddyEffect.
    /// </summary>
    private GameObject giddyEffect;
    /// <summary>
    /// Cached head transform; while it is null, the next PlayGiddyEffect call reparents the giddy
    /// effect.
    /// </summary>
    private Transform tHeadNub;
    public GameObject slidingEffect;
    public GameObject spinachEffect;
    public GameObject ghostEffect1;
    public GameObject getBounsGold;

    private void Start()
    {

        // Registered before the lookups, so the reference is set even if a later Find fails.
        GameDataManager.Instance.hCharEffectCtrl = this;

        // Each Find path must exist: a null result makes the chained call throw, and every field
        // below it stays unassigned.
        getCrystalEff = transform.Find("PlayerEffect/Effect_getcrystal01").GetComponent<ParticleSystem>();
        getHongbaoEff = transform.Find("PlayerEffect/Effect_gethongbao01").GetComponent<ParticleSystem>();
        getPropEff = transform.Find("PlayerEffect/Effect_getcoin01").GetComponent<ParticleSystem>();

        getCoin1 = transform.Find("PlayerEffect/Eff_getcoin1").GetComponent<ParticleSystem>();
        getCoin2 = transform.Find("PlayerEffect/Eff_getcoin2").GetComponent<ParticleSystem>();

        getCoin1_1 = transform.Find("PlayerEffect/Eff_getcoin1_1").GetComponent<ParticleSystem>();

        getCoin2_1 = transform.Find("PlayerEffect/Eff_getcoin2_1").GetComponent<ParticleSystem>();

        getCoin1_2 = transform.Find("PlayerEffect/Eff_getcoin1_2").GetComponent<ParticleSystem>();

        getCoin2_2 = transform.Find("PlayerEffect/Eff_getcoin2_2").GetComponent<ParticleSystem>();

        // These two are looked up by name across the whole scene, not under this object.
        getAcceleratingRibbon1 = GameObject.Find("Main Camera").transform.Find("Eff_rush_air").GetComponent<ParticleSystem>();
        getAcceleratingRibbon2 = GameObject.Find("Main Camera").transform.Find("Eff_rush_air/Eff_rush").GetComponent<ParticleSystem>();

        hitNpc = transform.Find("PlayerEffect/EFF_hitNPC01").GetComponent<ParticleSystem>();
        ghostEndEffect = transform.Find("PlayerEffect/Eff_Spinach01_en").GetComponent<ParticleSystem>();

        getBounsGold = transform.Find("PlayerEffect/Eff_Bouns_gold").gameObject;

        slidingEffect = transform.Find("PlayerEffect/Effect_Char01_eff_sliding").gameObject;
        giddyEffect = transform.Find("PlayerEffect/Effect_Char01_eff_giddy02").gameObject;
        spinachEffect = transform.Find("PlayerEffect/Eff_Spinach01").gameObject;
        ghostEffect1 = transform.Find("PlayerEffect/Effect_wudi_001").gameObject;
    }

    /// <summary>
    /// Needs Start to have run and hPlayerControllerCS to be set. The effect is parented to the
    /// head with an offset of -0.25 on x and a 90 degree turn on y. If characterHead is null, the
    /// reparenting is tried again on the next call.
    /// </summary>
    public void PlayGiddyEffect(bool play)
    {
        if (tHeadNub == null)
        {
            tHeadNub = GameDataManager.Instance.hPlayerControllerCS.characterHead;
            CommonFuns.ResetObjectParent(giddyEffect.transform, tHeadNub, new Vector3(-0.25f, 0, 0), new Vector3(0, 90, 0));
        }

        giddyEffect.SetActive(play);
    }
}
