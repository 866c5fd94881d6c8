/*
 * Owns every prop and prop command in one fight. Initialize spawns the level's forever props at
 * once and sets up a random-interval timer for each terminable prop. Update, driven by the
 * Scheduler, ticks the shared FightUpdater (which runs prop lifetime timers) and then the spawn
 * timers. Removed props go through RecycleProp into a pool that GetProp reuses by PropType.
 * Commands and props draw IDs from one counter, and a new command first clears one existing
 * command of the same kind and target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Fight.Props;

namespace Fight.Props
{
    public class PropContainer
    {
        /// <summary>
        /// One counter for both props and commands, so IDs are unique across the two lists and
        /// start at 1.
        /// </summary>
        private int _allocatedID;

        public FightUpdater Updater;

        public List<PropBase> PropList = new List<PropBase>();

        public List<PropCommandBase> PropCommands = new List<PropCommandBase>();

        /// <summary>
        /// Pool of cleared props; an entry is added only when the prop's Clear callback runs.
        /// </summary>
        private List<PropBase> _recylceProps = new List<PropBase>();

        private List<SpawnTimer> _spawnTimerList = new List<SpawnTimer>();

        private Transform _propRoot;

        private LevelData _curLevelData;

        public PropContainer(Transform propRoot)
        {
            _allocatedID = 0;
            _propRoot = propRoot;
            PropList = new List<PropBase>();
            Updater = new FightUpdater();
        }

        public void Initialize(LevelData levelData)
        {
            // Must be balanced by Uninitialize, or Update keeps running after the fight ends.
            Scheduler.Instance.AddUpdator(Update);

            _curLevelData = levelData;
            int count = levelData.ForeverPropIDs.Count;
            for (int i = 0; i < count; i++)
            {
                // Forever props get lifetime 0, so PropBase registers no expiry timer for them.
                SpawnForeverProp(levelData.ForeverPropIDs[i]);
            }

            count = levelData.TerminablePropIDs.Count;
            for (int i = 0; i < count; i++)
            {
                _spawnTimerList.Add(new SpawnTimer(levelData.TerminablePropIDs[i]));
            }
        }

        public void Uninitialize()
        {
            Scheduler.Instance.RemoveUpdator(Update);
        }

        public void RegisterProp(PropBase prop)
        {
            prop.ID = ++_allocatedID;
            PropList.Add(prop);
        }

        /// <summary>
        /// 在列表里移除，清理相关组件
        /// </summary>
        /// <param name="prop"></param>
        public void RemoveProp(PropBase prop)
        {
            // Matches by ID rather than by reference and removes only the first match, then
            // recycles that prop.
            int id = prop.ID;
            for (int i = 0; i < PropList.Count; i++)
            {
                if (PropList[i].ID == id)
                {
                    PropBase p = PropList[i];
                    PropList.RemoveAt(i);
                    RecycleProp(p);
                    break;
                }
            }
        }

        public void AddCommand(PropCommandBase command)
        {
            command.ID = ++_allocatedID;
            command.SetContainer(this);
            // Runs before the Add, so the new command cannot match itself.
            ClearSameTpyeCommand(command.PropType, command.EffectTarget);
            PropCommands.Add(command);
            command.Execute();
        }

        public void RemoveCommand(PropCommandBase command)
        {
            int id = command.ID;
            for (int i = PropCommands.Count - 1; i >= 0; i--)
            {
                if (PropCommands[i].ID == id)
                {
                    PropCommands.RemoveAt(i);
                    break;
                }
            }
        }

        private void ClearSameTpyeCommand(EPropType type, EPropEffectTarget target)
        {
            // Stops after the first match, so at most one older command of the same kind is
            // cleared per call.
            for (int i = 0; i < PropCommands.Count; i++)
            {
                if (PropCommands[i].IsSameKindCommand(type, target))
                {
                    PropCommands[i].Clear();
                    return;
                }
            }
        }

        private void SpawnForeverProp(uint propid)
        {
            LevelPropData data = Singleton<ConfigManager>.Instance.LevelPropData.GetData(propid);
            PropBase prop = GetProp(data);
            prop.SetData(this, true, 0, data);
            RegisterProp(prop);
        }

        private void SpawnTerminableProp(LevelPropData data)
        {
            // Assumes every forever prop is still in PropList; for example 5 entries and 2 forever
            // IDs count as 3 terminable props.
            int terminableCount = PropList.Count - _curLevelData.ForeverPropIDs.Count;
            PropBase toBeRecycle = null;
            // At the cap, the first non-forever entry, the earliest registered terminable prop
            // still present, is taken out to make room.
            if (terminableCount >= _curLevelData.MaxTerminablePropCount)
            {
                for (int i = 0; i < PropList.Count; i++)
                {
                    if (!PropList[i].IsForever)
                    {
                        toBeRecycle = PropList[i];
                        PropList.RemoveAt(i);
                        break;
                    }
                }
            }

            // The new prop is created inside the callback, so it appears only after the evicted
            // prop has finished clearing; with nothing evicted the callback runs at once.
            RecycleProp(toBeRecycle, () =>
            {
                PropBase prop = GetProp(data);
                prop.SetData(this, false, data.PropLifeTime, data);
                RegisterProp(prop);
            });
        }

        private PropBase GetProp(LevelPropData data)
        {
            // A pooled prop of the same PropType is reused before any new instance is created.
            for (int i = 0; i < _recylceProps.Count; i++)
            {
                if (_recylceProps[i].PropType == data.mPropType)
                {
                    PropBase p = _recylceProps[i];
                    _recylceProps.RemoveAt(i);
                    return p;
                }
            }

            // No pooled match, so the prefab is loaded by the level data's AssetName and
            // instantiated under the prop root.
            GameObject resGO = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(
                                   string.Format("Prefabs/Fight/Props/{0}", data.AssetName));

            return CommonFunction.InstantiateObject<PropBase>(resGO, _propRoot);
        }

        private void RecycleProp(PropBase prop, Action callback = null)
        {
            // A null prop is allowed so that callers can always pass their follow-up action; it
            // runs at once.
            if (prop == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Clear may finish later (for example after a fade), so pooling and the caller's
            // callback both wait for it.
            prop.Clear(() =>
            {
                _recylceProps.Add(prop);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// 玩家2被定身则禁用“随机设置障碍位置”道具
        /// </summary>
        /// <returns></returns>
        public bool IsPlayer2Freezing()
        {
            for (int i = 0; i < PropCommands.Count; i++)
            {
                if (PropCommands[i].PropType == EPropType.PlayerFreezing &&
                    PropCommands[i].EffectTarget == EPropEffectTarget.Player2)
                {
                    return true;
                }
            }
            return false;
        }

        public void Update()
        {
            // Ticks lifetime timers first, so a prop that expires this frame is gone before a new
            // terminable prop is counted against the cap.
            Updater.Update();

            for (int i = 0; i < _spawnTimerList.Count; i++)
            {
                _spawnTimerList[i].Update();
                // A fired timer stays stopped until ResetTimer picks a new random interval.
                if (_spawnTimerList[i].CanSpawn)
                {
                    SpawnTerminableProp(_spawnTimerList[i].Data);
                    _spawnTimerList[i].ResetTimer();
                }
            }
        }

        public void ForceHide()
        {
            // Only hides the child objects; PropList, the pool and the commands are left as they
            // are.
            for (int i = 0; i < _propRoot.childCount; i++)
            {
                _propRoot.GetChild(i).gameObject.SetActive(false);
            }
        }

        public void Clear(bool clearForeverProp = true)
        {
            // Walks backwards so that RemoveAt does not shift entries that have not been visited
            // yet.
            for (int i = PropList.Count - 1; i >= 0; i--)
            {
                PropBase p = PropList[i];
                // With clearForeverProp false, forever props stay registered and keep working.
                if (!clearForeverProp && p.IsForever)
                {
                    continue;
                }
                PropList.RemoveAt(i);
                RecycleProp(p);
            }

            ClearCommand();

            // All spawn timers are dropped, so terminable props stop appearing until Initialize
            // runs again.
            for (int i = _spawnTimerList.Count - 1; i >= 0; i--)
            {
                _spawnTimerList.RemoveAt(i);
            }
        }

        public void ClearCommand()
        {
            // Backward order keeps the walk correct if a command's Clear removes its own entry
            // from the list.
            for (int i = PropCommands.Count - 1; i >= 0; i--)
            {
                PropCommands[i].Clear();
            }
        }

        /// <summary>
        /// 限时类道具的自动刷新间隔计时器
        /// </summary>
        private class SpawnTimer
        {
            public LevelPropData Data;

            public bool CanSpawn;

            private float _timer;
            private float _spawnTime;
            private bool _startTimer;

            public SpawnTimer(uint propid)
            {
                Data = Singleton<ConfigManager>.Instance.LevelPropData.GetData(propid);
                ResetTimer();
            }

            public void ResetTimer()
            {
                _timer = 0;
                // For example RefreshTimerMin 5 and RefreshTimerMax 10 give a spawn somewhere
                // between 5 and 10 seconds after the reset.
                _spawnTime = UnityEngine.Random.Range(Data.RefreshTimerMin, Data.RefreshTimerMax);
                _startTimer = true;
                CanSpawn = false;
            }

            public void Update()
            {
                // Stops counting once CanSpawn is set, so the timer fires only once per reset.
                if (!_startTimer)
                {
                    return;
                }

                _timer += Time.deltaTime;
                if (_timer >= _spawnTime)
                {
                    CanSpawn = true;
                    _startTimer = false;
                }
            }
        }
    }
}
