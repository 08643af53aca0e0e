/*
 * Spawns one melee-mode buff at a time, at a random spawn point, on a fixed interval. Start reads
 * the interval and the buff list from the client's melee data, loading each buff's skill prefab
 * and its effect parameters. Update counts time and spawns only while CurrentBuff is empty.
 * DespawnPVPBuff, called with the character that took the buff, reports it and clears CurrentBuff
 * so the next interval can spawn again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 乱斗NPC 管理
    /// </summary>
    public class MeleeBuffManager : Singleton<MeleeBuffManager>
    {
        public Transform[] SpawnPoints;

        float _spawnInterval = 10;

        [System.NonSerialized]
        public SkillBase CurrentBuff;


        SkillBase[] _buffs;
        /// <summary>
        /// Holds one array for each entry of _buffs at the same index, with that buff's effect
        /// parameters.
        /// </summary>
        List<float?[]> _buffArgs = null;

        float timer;

        public System.Action<SkillBase> OnBuffSpawned = null;
        public System.Action<CharacterCom, SkillBase> OnBuffAffect = null;
        // Use this for initialization
        void Start()
        {



            OnBuffSpawned += (buff) => { Debug.Log(buff + "buff刷新了"); };
            OnBuffAffect += (com,buff) => {Debug.Log(com + "  获得了  " + buff); };
            _spawnInterval = GameClient.Client.Melee.RefreshBuffTime;

            List<GameClient.SkillInfo> infos = GameClient.Client.Melee.GetAllMeleeBuff();

            int count = infos.Count;
            _buffs = new SkillBase[count];
            _buffArgs = new List<float?[]>(count);
            for (int i = 0; i < count; i++)
            {
                GameClient.SkillInfo info = infos[i];
                _buffs[i] = XPlugin.Update.UResources.Load<SkillBase>(info.Data.Prefab);
                _buffArgs.Add(new float?[info.GetEffectParamCount()]);
                for (int j = 0;j<_buffArgs[i].Length;j++)
                {
                    _buffArgs[i][j] = info.GetEffectParam(j);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {

            timer += Time.deltaTime;
            if (timer >= _spawnInterval)
            {
                // The timer restarts even when a buff is still out, so after pickup the next spawn
                // waits up to a full interval.
                timer = 0;
                if (CurrentBuff != null)
                {//已生成 则 return
                    return;
                }
                else
                {
                    // Random.Range with ints excludes the upper bound, so both indices stay in
                    // range; SpawnPoints and the buff list must not be empty.
                    SpawnPVPBuff(SpawnPoints[UnityEngine.Random.Range(0, SpawnPoints.Length)].position, UnityEngine.Random.Range(0, _buffs.Length));
                }
            }
        }

        /// <summary>
        /// 生成Buff
        /// </summary>
        /// <param name="pos">位置</param>
        /// <param name="buffIndex">buff种类的index</param>
        public void SpawnPVPBuff(Vector3 pos, int buffIndex)
        {
            SkillInfo info = new SkillInfo(_buffArgs[buffIndex], CharacterUnion.Enemy)
            {
                position = pos,
                rotation = Quaternion.identity,
            };

            CurrentBuff = SkillBase.SpawnSkill(_buffs[buffIndex], info, false);

            if (OnBuffSpawned != null) OnBuffSpawned(CurrentBuff);

        }

        /// <summary>
        /// 销毁Buff
        /// </summary>
        /// <param name="c"></param>
        public void DespawnPVPBuff(CharacterCom c)
        {
            if(CurrentBuff!=null)
            {
				// Handlers run before Despawn, so they still get the live buff.
				if(OnBuffAffect!=null) OnBuffAffect(c,CurrentBuff);
                CurrentBuff.Despawn();
                CurrentBuff = null;
            }
        }

    }

}
