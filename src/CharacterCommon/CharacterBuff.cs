/*
 * Holds a character's buffs and runs them every frame while the character is alive. Awake creates
 * one instance of each general buff bound to this component and registers it in buffs, which
 * Update, OnDeath and RemoveDebuff iterate. The two holder lists start empty and are updated the
 * same way, and entries are removed once they report isStoped. Death stops every buff and holder,
 * and RemoveDebuff forwards to each of them.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace Game
{
    public class CharacterBuff : CharacterCom
    {
        /// <summary>
        /// Used to scale buff effects spawned on the character.
        /// </summary>
        [Tooltip("缩放因子：生成在角色身上的buff特效会根据这个值进行缩放")]
        public float scaleFactor = 1f;

        #region General buffs

        /// <summary>
        /// Each field here is replaced by a new instance in Awake, so any value set earlier is
        /// discarded.
        /// </summary>
        public BuffFaint buffFaint;
        public BuffRepel buffRepel;
        public BuffSprint buffSprint;
        public BuffAttackSpeed buffAttackSpeed;
        public BuffChangePhysicsDefense buffChangePhysicsDefense;
        public BuffChangeMagicDefense buffChangeMagicDefense;
        public BuffImmunityMagic buffImmunityMagic;
        public BuffImmunityPhysics buffImmunityPhysics;
        public BuffPhysicsPower buffPhysicsPower;
        public BuffMagicPower buffMaigcPower;
        public BuffMoveSpeed buffMoveSpeed;
        public BuffSarcasm buffSarcasm;
        public BuffSpeedUpCD buffSpeedUpCd;
        public BuffMagicCritical buffMagicCritical;
        public BuffPhysicsCritical buffPhysicsCritical;
        public BuffDodge buffDodge;
        public BuffMaxHP buffMaxHp;
        public BuffMagicVampire BuffMagicVampire;
        public BuffPhysicsVampire BuffPhysicsVampire;
        public BuffImmunityControl BuffImmunityControl;
        public BuffRecover BuffRecover;
        public BuffReduceCD BuffReduceCd;
        public BuffImmunityCure BuffImmunityCure;
        #endregion

        /// <summary>
        /// This class only updates, stops and removes holders; none are added here.
        /// </summary>
        public List<BuffHoldCure> buffHoldCures;
        public List<BuffHoldDamage> buffHoldDamages;
        /// <summary>
        /// Every general buff in creation order; Update runs them in this order.
        /// </summary>
        public List<BuffBase> buffs;

        protected override void Awake()
        {
            base.Awake();

            // Stopping all buffs on death depends on this subscription.
            this.characterHealth.doDeath += OnDeath;

            buffs = new List<BuffBase>();

            buffFaint = new BuffFaint() { character = this };
            buffs.Add(buffFaint);
            buffRepel = new BuffRepel() { character = this };
            buffs.Add(buffRepel);
            buffSprint = new BuffSprint() { character = this };
            buffs.Add(buffSprint);
            buffAttackSpeed = new BuffAttackSpeed() { character = this };
            buffs.Add(buffAttackSpeed);
            buffChangePhysicsDefense = new BuffChangePhysicsDefense() { character = this };
            buffs.Add(buffChangePhysicsDefense);
            buffImmunityMagic = new BuffImmunityMagic() { character = this };
            buffs.Add(buffImmunityMagic);
            buffImmunityPhysics = new BuffImmunityPhysics() { character = this };
            buffs.Add(buffImmunityPhysics);
            buffPhysicsPower = new BuffPhysicsPower() { character = this };
            buffs.Add(buffPhysicsPower);
            buffMaigcPower = new BuffMagicPower() { character = this };
            buffs.Add(buffMaigcPower);
            buffChangeMagicDefense = new BuffChangeMagicDefense() { character = this };
            buffs.Add(buffChangeMagicDefense);
            buffMoveSpeed = new BuffMoveSpeed() { character = this };
            buffs.Add(buffMoveSpeed);
            buffSarcasm = new BuffSarcasm() { character = this };
            buffs.Add(buffSarcasm);
            buffSpeedUpCd = new BuffSpeedUpCD() { character = this };
            buffs.Add(buffSpeedUpCd);
            buffMagicCritical = new BuffMagicCritical() { character = this };
            buffs.Add(buffMagicCritical);
            buffPhysicsCritical = new BuffPhysicsCritical() { character = this };
            buffs.Add(buffPhysicsCritical);
            buffDodge = new BuffDodge() { character = this };
            buffs.Add(buffDodge);
            buffMaxHp = new BuffMaxHP() { character = this };
            buffs.Add(buffMaxHp);
            BuffMagicVampire = new BuffMagicVampire() { character = this };
            buffs.Add(BuffMagicVampire);
            BuffPhysicsVampire = new BuffPhysicsVampire() { character = this };
            buffs.Add(BuffPhysicsVampire);
            BuffImmunityControl = new BuffImmunityControl() { character = this };
            buffs.Add(BuffImmunityControl);
            BuffRecover = new BuffRecover() { character = this };
            buffs.Add(BuffRecover);
            BuffReduceCd = new BuffReduceCD() { character = this };
            buffs.Add(BuffReduceCd);
            BuffImmunityCure = new BuffImmunityCure() { character = this };
            buffs.Add(BuffImmunityCure);
            
            // Created empty so Update and OnDeath can iterate them before anything is added.
            buffHoldDamages = new List<BuffHoldDamage>();
            buffHoldCures = new List<BuffHoldCure>();
        }

        /// <summary>
        /// Stops buffs without removing them; stopped holders are removed only by Update, which
        /// does nothing while dead.
        /// </summary>
        void OnDeath(CharacterCom murderer)
        {
            foreach (var b in buffs)
            {
                b.Stop();
            }
            foreach (var buffHoldCure in buffHoldCures)
            {
                buffHoldCure.Stop();
            }
            foreach (var buffHoldDamage in buffHoldDamages)
            {
                buffHoldDamage.Stop();
            }
        }

        void Update()
        {
            // Nothing ticks while dead, so buffs are not updated and stopped holders stay in their
            // lists.
            if (!characterHealth.isAlive)
    		{
                return;
            }
            foreach (var b in buffs)
            {
                b.Update();
            }
            int i = 0;
            // The index advances only when a holder is kept, because RemoveAt shifts the next one
            // into slot i; e.g. with [A, B] and A stopping, B moves to 0 and is checked next.
            while (i < buffHoldCures.Count)
            {
                this.buffHoldCures[i].Update();
                if (this.buffHoldCures[i].isStoped)
                {
                    this.buffHoldCures.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            int j = 0;
            while (j < buffHoldDamages.Count)
            {
                this.buffHoldDamages[j].Update();
                if (this.buffHoldDamages[j].isStoped)
                {
                    this.buffHoldDamages.RemoveAt(j);
                }
                else
                {
                    j++;
                }
            }
        }

        /// <summary>
        /// Forwards to every buff and holder; a holder that stops here is removed later by Update
        /// once it reports isStoped.
        /// </summary>
        public void RemoveDebuff()
        {
            foreach (var buffBase in buffs)
            {
                buffBase.OnRemoveDebuff();
            }
            foreach (var buffHoldCure in buffHoldCures)
            {
                buffHoldCure.OnRemoveDebuff();
            }
            foreach (var buffHoldDamage in buffHoldDamages)
            {
                buffHoldDamage.OnRemoveDebuff();
            }
        }
    }
}
