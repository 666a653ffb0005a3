/*
 * Closed string-to-string form of SerializableDictionary, so Unity can serialize it.
 */
using UnityEngine;
using System;


[System.Serializable]
public class SaveDictionnary:SerializableDictionary<string, string> {

}
