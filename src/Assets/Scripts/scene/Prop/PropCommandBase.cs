/*
 * Abstract base for prop effect commands, each tagged with a prop type and an effect target.
 * Subclasses use mContainer in Execute, Completed and Clear, so SetContainer must be called before
 * any of these runs.
 */
using UnityEngine;

namespace Fight.Props
{
    public abstract class PropCommandBase
    {
        protected PropContainer mContainer;

        public EPropType PropType;
        public EPropEffectTarget EffectTarget;
        public int ID;

        public PropCommandBase(EPropType propType, EPropEffectTarget target)
        {
            PropType = propType;
            EffectTarget = target;
        }

        /// <summary>
        /// Two commands count as the same kind only when both prop type and effect target match; ID
        /// is not compared.
        /// </summary>
        public bool IsSameKindCommand(EPropType propType, EPropEffectTarget target)
        {
            if (this.PropType != propType)
            {
                return false;
            }
            if (this.EffectTarget != target)
            {
                return false;
            }
            return true;
        }

        public void SetContainer(PropContainer pc)
        {
            mContainer = pc;
        }

        public abstract void Execute();

        public abstract void Completed();

        public abstract void Clear();


    }
}
