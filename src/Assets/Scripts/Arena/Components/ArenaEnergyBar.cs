/*
 * An ArenaBar subclass whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ArenaEnergyBar : ArenaBar {

	void Start () {
	}
	
	void Update () {

	
	}
    
}
