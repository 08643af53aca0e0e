/*
 * Each time the board is enabled, slot i gets the altar stored under key i in the client's
 * SortedList, for i below the list's count; later slots are left unchanged.
 */
namespace UI
{
    using System.Collections.Generic;
    using GameClient;
    using UnityEngine;


    public class AltarBoard : MonoBehaviour
    {
        public AltarItem[] altars;

        void OnEnable()
        {
            UpdateAltarInfo();
        }

        void UpdateAltarInfo()
        {
            SortedList<int, AltarInfo> list = Client.Altar.GetAllAltars();
            for (int i = 0; i < altars.Length; i++)
            {
                if (i < list.Count) altars[i].SetData(list[i]);
            }
        }
    }
}
