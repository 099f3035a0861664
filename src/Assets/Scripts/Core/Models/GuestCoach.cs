/*
 * Plain data record for a guest coach with no logic: names, title, efficiency, active flag, linked
 * fighter ID, activation time and cooldown duration.
 */
using System;

public class GuestCoach
{
    public GuestCoach() { }
    public int ID { get; set; }
    public string Name { get; set; }
    public string Surname { get; set; }
    public string Title { get; set; }
    public int Efficiency { get; set; }
    public bool IsActive { get; set; }
    public int FighterID { get; set; }
    public DateTime ActivationTime { get; set; }
    public int CooldownDuration { get; set; }
}
