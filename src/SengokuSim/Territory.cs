/*
 * Holds one territory's mutable state: its text fields start empty, its soldier and alliance-turn
 * counts start at zero, and its flags start false.
 */
namespace SengokuSim;
public class Territory
{
    public string Name { get; set; } = "";
    public string Lord { get; set; } = "";
    public string Faction { get; set; } = "";
    public string Image { get; set; } = "";
    public int Soldiers { get; set; }
    public bool IsOwned { get; set; }
    public bool IsScouted { get; set; }
    public bool IsAllied { get; set; }
    public int AllianceTurnsLeft { get; set; }
}
