/*
 * Defines a ScriptableObject asset, created from the editor menu, that stores monster entries
 * (level, number, name, sprite) grouped as a list of lists in monparaList.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = ("MonsterSelect"), fileName = "MonsterSelectParam" )]

public class MonsterSelect : ScriptableObject
{
    
    [System.Serializable] public class MonsterParamater
    {
        public int level;
        public int number;

        public string monsterName;
        public Sprite sprite;
    }

    [System.Serializable] public class MonsterParameterList
    {
        public List<MonsterParamater> monsterParamaters;

        /// <summary>
        /// Keeps a reference to the given list rather than copying it.
        /// </summary>
        public MonsterParameterList(List<MonsterParamater> list)
        {
            this.monsterParamaters = list;
        }
    }

    [SerializeField] public List<MonsterParameterList> monparaList;

}
