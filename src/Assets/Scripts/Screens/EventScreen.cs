/*
 * Declares an event screen that adds no members to MMAScreen.
 */
using I2.Loc;
using UnityEngine;

public class EventScreen : MMAScreen {

}
