/*
 * Holds one chat message with its sender, text and timestamp, and places messages into a list kept
 * in time order. Delete only runs the OnDelete hook that the owner attaches.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;
using UnityEngine;
using System;

namespace GameClient
{
    public class ChatMsg {
        public PlayerInfo Player;
        public string Msg;
        public long Time;
        public Action OnDelete;
        public ChatMsg() {
        }
        public ChatMsg(PlayerInfo player, JObject json) {
            Player = player;
            Msg = json["Msg"].AsString();
            Time = json["Time"].AsLong();
        }
        public void Delete() {
            if (OnDelete != null) {
                OnDelete();
            }
        }
        /// <summary>
        /// Walks back from the tail and inserts after the first node whose Time is not later, so
        /// equal times keep arrival order. Times 1,3,5 plus 4 give 1,3,4,5, and a message older
        /// than all goes first.
        /// </summary>
        public void InsertInto(LinkedList<ChatMsg> list) {
            if (list.Count == 0) {
                list.AddLast(this);
            } else {
                LinkedListNode<ChatMsg> node = list.Last;
                while (node != null) {
                    if (node.Value.Time > Time) {
                        node = node.Previous;
                    } else {
                        list.AddAfter(node, this);
                        return;
                    }
                }
                list.AddFirst(this);
            }
        }
    }

}
