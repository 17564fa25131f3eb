/*
 * Fills the first ten child Text labels with localised strings at Awake and keeps them in static
 * fields so other scripts can reach them. Child order must match the keys a through k, and
 * GetChild throws if fewer than ten children exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldUILocalisation : MonoBehaviour {
	public static Text a,b,c,d,e,f,g,h,j,k;
	// Use this for initialization
	void Awake () {
        // Caching must come first, because Localise writes through the static references.
        precache();
		Localise();
	}

	void precache () {
        a = gameObject.transform.GetChild(0).GetComponent<Text>();
		b = gameObject.transform.GetChild(1).GetComponent<Text>();
		c = gameObject.transform.GetChild(2).GetComponent<Text>();
		d = gameObject.transform.GetChild(3).GetComponent<Text>();
		e = gameObject.transform.GetChild(4).GetComponent<Text>();
		f = gameObject.transform.GetChild(5).GetComponent<Text>();
		g = gameObject.transform.GetChild(6).GetComponent<Text>();
		h = gameObject.transform.GetChild(7).GetComponent<Text>();
		j = gameObject.transform.GetChild(8).GetComponent<Text>();
		k = gameObject.transform.GetChild(9).GetComponent<Text>();
	}

	void Localise () {
		a.text = Localisation.GetString("a");
		b.text = Localisation.GetString("b");
		c.text = Localisation.GetString("c");
		d.text = Localisation.GetString("d");
		e.text = Localisation.GetString("e");
		f.text = Localisation.GetString("f");
		g.text = Localisation.GetString("g");
        h.text = Localisation.GetString("h");
        j.text = Localisation.GetString("j");
        k.text = Localisation.GetString("k");
    }
}
