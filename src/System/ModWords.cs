/*
 * Loads two text assets by name through UResources: one initializes the DFAUtil word filter and
 * the other builds a RandomNickName generator. InitDFA has to run before Filter returns filtered
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using XPlugin.Security;
using XPlugin.Update;

namespace GameClient
{
    public class ModWords : ClientModule
    {
        public string DFAFileName = "DFA";
        public string NickNameFileName = "NickName";

        private List<string> prefixList = new List<string>();
        private List<string> lastList = new List<string>();

        public void InitDFA()
        {
            TextAsset ta = UResources.Load<TextAsset>(DFAFileName);
            DFAUtil.Init(ta.text);
        }

        public string Filter(string input, out bool isFilter)
        {
            return DFAUtil.FilterWords(input, out isFilter);
        }

        public RandomNickName GetRandomNickNameTool()
        {
            // The asset is loaded again and a new generator is built on every call.
            TextAsset ta = UResources.Load<TextAsset>(NickNameFileName);
            return new RandomNickName(ta.text);
        }
    }
}
