/*
 * Base for localized components: on Start it applies the app's current language through the
 * overridable ChangeLanguage, then raises OnLocalizationCompleted if anything subscribed.
 */
using UnityEngine;
using System;

namespace Localization
{
    public class LocalizationBase : MonoBehaviour
    {

        public LocalizationBase()
        {
        }

        protected virtual void Start()
        {
            ChangeLanguage(Main.AppLanguage);
            if (OnLocalizationCompleted != null)
            {
                OnLocalizationCompleted();
            }
        }

        public System.Action OnLocalizationCompleted;

        public virtual void ChangeLanguage(EAppLanguage language)
        {

        }
    }


}
