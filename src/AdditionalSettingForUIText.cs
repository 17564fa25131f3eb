/*
 * Serializable pair of a language value and a Unity font asset.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;


[System.Serializable]
public class AdditionalSettingForUIText
{
	public Languages Language;
	public Font FontFile;
}
