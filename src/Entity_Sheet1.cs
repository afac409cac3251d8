/*
 * Serializable data asset: named sheets, each holding a list of rows that pair an int index with
 * an int diff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Entity_Sheet1 : ScriptableObject
{
    public List<Sheet> sheets = new List<Sheet>();

    [Serializable]
    public class Sheet
    {
        public string name = string.Empty;
        public List<Param> list = new List<Param>();
    }

    [Serializable]
    public class Param
    {
        public int index;
        public int diff;
    }
}
