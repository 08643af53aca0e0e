/*
 * Keeps hero models on the menu stage in step with the campaign team. Each CharacterPos slot shows
 * its hero's model, and an empty slot shows its Rays marker instead. A model is reused while its
 * slot keeps the same hero ID and is rebuilt when the ID changes. A static name-keyed cache holds
 * the prefabs loaded by GetCharacter.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class MainTeam : MonoBehaviour
    {
        public static MainTeam instance = null;

        public GameObject[] CharacterPos=null;
        public GameObject[] Rays;

        /// <summary>
        /// Per-slot model and the hero ID it was built for, both sized for three slots.
        /// </summary>
        GameObject[] Characters=new GameObject[3];
        int[] CharacterID=new int[3];

        /// <summary>
        /// Static, so loaded prefabs are shared by every instance and across scene loads.
        /// </summary>
        public static Dictionary<string,GameObject> CharacterGO=new Dictionary<string, GameObject>();
    
        void Awake()
        {
            instance = this;
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void ShowCharacters()
        {
            List<HeroInfo> heros = Client.Campaign.Team.Heros;
            // CharacterPos, Rays and the team list are indexed together, so each needs at least as
            // many entries as CharacterPos.
            for (int i = 0; i < CharacterPos.Length; i++)
            {
                if (heros[i] != null)
                {
                    if (Characters[i] != null)
                    {
                        // A different hero destroys the old model and falls through to build a new
                        // one; the same hero is simply reactivated.
                        if (CharacterID[i]!=heros[i].Data.ID)
                        {
                            GameObject.Destroy(Characters[i].gameObject);
                            Characters[i] = null;
                        }
                        else
                        {
                            Characters[i].SetActive(true);
                            continue;
                        }
                    }
                    CharacterID[i]= heros[i].Data.ID;
                    string str = heros[i].Data.Prefab;
                    // The new model is parented to its slot, centred on it and turned to the
                    // slot's rotation, and the slot's marker is hidden.
                    Characters[i] = Game.UIInterface.ShowUIHero(str).gameObject;
                    Characters[i].transform.parent = CharacterPos[i].transform;
                    Characters[i].transform.localPosition = Vector3.zero;
                    Characters[i].transform.rotation = CharacterPos[i].transform.rotation;
                    Rays[i].SetActive(false);
                }
                else
                {
                    if (Characters[i] != null&&heros[i]==null)
                    {
                        GameObject.Destroy(Characters[i].gameObject);
                        Characters[i] = null;

                    }
                    // An empty slot drops any old model and shows its marker.
                    Rays[i].SetActive(true);
                }
            }
        }

        public void HidCharacters()
        {
            for (int i = 0; i < CharacterPos.Length; i++)
            {
                Rays[i].SetActive(false);

                // With no cached model, the slot's first child is adopted, so models placed by
                // other code get hidden too.
                if (Characters[i] == null)
                {
                    if (CharacterPos[i].transform.childCount > 0)
                    {
                        Characters[i] = CharacterPos[i].transform.GetChild(0).gameObject;
                    }else
                    {
                        continue;
                    }
                }

                Characters[i].SetActive(false);
            }
        }

        public void ChangeCharacter(int characterNum)
        {

        }

        public GameObject GetCharacter(string characterName)
        {
            if (!CharacterGO.ContainsKey(characterName))
            {
                CharacterGO.Add(characterName, null);
            }
            // A missing or null entry triggers a Resources load, so a failed load is retried on
            // the next call.
            if (CharacterGO[characterName]==null)
            {
                CharacterGO[characterName] = Resources.Load(characterName,typeof(GameObject)) as GameObject;
            }
            return CharacterGO[characterName];
        }
    }
}
