/*
 * Keeps two on/off settings, phone vibration and particles, in PlayerPrefs as 1 or 0. Initialize
 * loads both and treats a missing key as on. Each setter updates the field and writes it back, and
 * Shake vibrates only while the vibration setting is on.
 */
using UnityEngine;

public class ShakePhone : Singleton<ShakePhone>
{
    public const string ShakePhoneKey = "ShakePhoneKey";
    public const string NeedParticleKey = "NeedParticleKey";

    public bool NeedShake = true;
    public bool NeedParticle = true;

    public void Initialize()
    {
        InitShake();
        InitParticle();
    }

    private void InitShake()
    {
        if (PlayerPrefs.HasKey(ShakePhoneKey))
        {
            NeedShake = (PlayerPrefs.GetInt(ShakePhoneKey) == 1);
        }
        else
        {
            NeedShake = true;
        }
    }

    private void InitParticle()
    {
        if (PlayerPrefs.HasKey(NeedParticleKey))
        {
            NeedParticle = (PlayerPrefs.GetInt(NeedParticleKey) == 1);
        }
        else
        {
            NeedParticle = true;
        }
    }
    

    public void Shake()
    {
        if (NeedShake)
        {
            Handheld.Vibrate();
        }
    }

    public void SetNeedShake(bool needShake)
    {
        NeedShake = needShake;
        PlayerPrefs.SetInt(ShakePhoneKey, NeedShake ? 1 : 0);
    }

    public void SetNeedParticle(bool needParticle)
    {
        NeedParticle = needParticle;
        PlayerPrefs.SetInt(NeedParticleKey, NeedParticle ? 1 : 0);
    }
}
