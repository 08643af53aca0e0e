/*
 * Shows a pooled ground warning that marks a skill's reach before the skill triggers. A red marker
 * is set to full size at once, and a white marker grows from zero to the same size over the
 * skill's trigger time, then the effect despawns itself. The static Show reads the skill slot's
 * rune settings, spawns the prefab that matches the rune type, and places it at the user or at the
 * skill's spawn point. It then calls the private Show, which resets the timer that Update counts
 * against. It returns null when the skill's rune has pre-warning turned off, so callers must
 * handle null.
 */
using UnityEngine;
using XPlugin;
using UnityEngine.UI;

namespace Game
{
	public class RunePreWarnBase : MonoBehaviour
    {
        float time;
        float timer;
        public Transform red;
        public Transform white;
        Vector3 targetSize = new Vector3();
        void Update()
        {
            // Progress is elapsed time over the trigger time. With time 2 and 0.5 seconds gone, l
            // is 0.25, so white is at a quarter of its size. Vector3.Lerp clamps l to 1, so
            // overshooting on the last frame still gives exactly targetSize.
            timer += Time.deltaTime;
            float l = timer / time;
            white.localScale = Vector3.Lerp(Vector3.zero, targetSize, l);

            if (l >= 1f)
            {
                Pool.DespawnEffect(gameObject);
            }
        }

        /// <summary>
        /// Resets the timer and sizes. It must run right after spawning, because a pooled instance
        /// keeps its old timer from earlier use.
        /// </summary>
        void Show(float time,float size)
        {
            timer = 0;
            this.time = time;
            targetSize = new Vector3(size, size, size);
            red.localScale = targetSize;
            white.localScale = Vector3.zero;
        }

        public static RunePreWarnBase Show(CharacterSkill user,SkillUseInfo info)
        {
            int index = info.skillIndex;
            CharacterSkillSlot mSkillSave = user.skillSlots[index];
            SkillBase mSkill = mSkillSave.skillObject;
            SkillRuneInfo runeInfo = mSkill.runeInfo;
            if (runeInfo.ShowPreWarn == false) return null;
            SkillInfo info2 = mSkillSave.skillInfo;
            float radius = runeInfo.reachRadius;
            SkillRuneType runeType = runeInfo.runeType;
            float time = mSkillSave.TriggerTime;

            RunePreWarnBase showEffect = null;
            switch (runeType)
            {
                case SkillRuneType.Circle:
                    showEffect = Pool.SpawnEffect(GameObjectManager.Ins.runePreWarnCirclePrefab).GetComponent<RunePreWarnBase>();
                    Vector3 pos = mSkill.GetSpawnPos(info2);
                    // Keeps the marker at the user's height instead of the spawn point's height,
                    // so it lies at the user's ground level.
                    pos.y = user.transform.position.y;
                    showEffect.transform.position = pos;
                    break;
                case SkillRuneType.Fixed:
                    showEffect = Pool.SpawnEffect(GameObjectManager.Ins.runePreWarnCirclePrefab).GetComponent<RunePreWarnBase>();
                    showEffect.transform.position = user.transform.position;
                    break;
                // Line and Sector markers take the user's rotation so that they point where the
                // user faces.
                case SkillRuneType.Line:
                    showEffect = Pool.SpawnEffect(GameObjectManager.Ins.runePreWarnLinePrefab).GetComponent<RunePreWarnBase>();
                    showEffect.transform.position = user.transform.position;
                    showEffect.transform.rotation = user.transform.rotation;
                    break;
                case SkillRuneType.Sector:
                    showEffect = Pool.SpawnEffect(GameObjectManager.Ins.runePreWarnSectorPrefab).GetComponent<RunePreWarnBase>();
                    showEffect.transform.position = user.transform.position;
                    showEffect.transform.rotation = user.transform.rotation;
                    break;
            }


            showEffect.Show(time, radius);
            return showEffect;
        }

        /// <summary>
        /// Removes the warning early, before the timer ends.
        /// </summary>
        public void Hide()
        {
            Pool.DespawnEffect(gameObject);
        }
    }
}
