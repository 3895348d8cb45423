/*
 * Serializable holder for one int list; ShowPetBattleComplete builds one per defender effect
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _BaseData
{
    [System.Serializable]
    public class EffectList
    {
        public List<int> _list = new List<int>();
    }
}
