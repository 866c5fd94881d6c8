/*
 * TableControl keeps the table's effect components and wall scripts and plays win and goal effects
 * only when particles are enabled, while WallControl swaps wall and glow sprites for a skin and
 * speeds up balls that hit it. InitEffectComp must run before PlayWinEffect, PlayGoalEffect or
 * HideWinEffect, since those call the effect fields directly.
 */
using UnityEngine;

namespace Fight
{
    public class TableControl : MonoBehaviour
    {
        public IGoalEffect GoalEffect;
        public IWinEffect WinEffect;

        /// <summary>记录墙壁脚本</summary>
        [HideInInspector]
        public WallControl[] Walls;
        /// <summary>当前桌面皮肤的ID</summary>
        [HideInInspector]
        public uint CurTableSkinID;
        public GameObject CurTableSkinObj;
        
        public void InitWallComp() {
            // Collects WallControl scripts on this object and its children.
            this.Walls = GetComponentsInChildren<WallControl>();
        }

        public void InitEffectComp(GameObject go) {
            this.GoalEffect = go.GetComponent<IGoalEffect>();
            this.WinEffect = go.GetComponent<IWinEffect>();
        }

        public void PlayWinEffect(EPlayerIndex index)
        {
            // Returns without playing when particle effects are switched off.
            if (!Singleton<ShakePhone>.Instance.NeedParticle) { return; }
            WinEffect.PlayEffect(index);
        }

        public void PlayGoalEffect(EPlayerIndex index)
        {
            if (!Singleton<ShakePhone>.Instance.NeedParticle) { return; }
            GoalEffect.PlayEffect(index);
        }

        public void HideGoalEffect()
        {
        }

        public void HideWinEffect()
        {
            WinEffect.HideEffect();
        }
    }


	public class WallControl : MonoBehaviour {
		public EEffectColorIndex WallCollor;
		private SpriteRenderer wallSpt;
		private SpriteRenderer lightSpt;
        /// <summary>记录墙壁的图片名称</summary>
        private string wallSptName = string.Empty;
        /// <summary>记录墙壁灯效的图片名称</summary>
        private string lightSptName = string.Empty;

        public void SetSkin(string wall, string light)
        {
            if (wallSpt == null)
            {
                wallSpt = GetComponent<SpriteRenderer>();
            }

            if (lightSpt == null)
            {
                // The glow renderer is taken from the first child, so each wall needs at least one
                // child.
                lightSpt = transform.GetChild(0).GetComponent<SpriteRenderer>();
            }
            
            // Comparing against the cached name avoids reloading a sprite that is already shown.
            if (wallSptName != wall)
            {
                wallSpt.sprite = SkinManager.Instance.LoadSkinSpt(wall);
                wallSptName = wall;
            }
            
            //灯效
            if (ConfigParse.StringIsNull(light))
            {
                // An empty glow name only hides the renderer and keeps the cached name, so a later
                // call with the same name re-enables it without reloading.
                lightSpt.enabled = false;
                return;
            }
            else
            {
                lightSpt.enabled = true;
                if (lightSptName != light)
                {
                    lightSpt.sprite = SkinManager.Instance.LoadSkinSpt(light);
                    lightSptName = light;
                }
            }
            
        }
        
        void OnCollisionEnter2D(Collision2D collision)
        {
            if (FightCommon.IsBall(collision.gameObject.name))
            {
                // Each ball hit multiplies velocity by 1.1, so a speed of 5 becomes 5.5, then
                // 6.05; this code sets no cap.
                collision.rigidbody.velocity = collision.rigidbody.velocity * 1.1f;
            }
        }
    }
}
