/*
 * Builds one facility's record from a JSON object by reading each field under its own snake_case
 * key. Every value is parsed once in the constructor. The object then stays a plain settable data
 * holder. Through IconManagerElement it exposes ID as a long icon key.
 */
using Obravel.Extentions;
using LitJson;
using UnityEngine;

public class FacilityData : IconManagerElement
{
    public long IconID { get { return ID; } }

    public int ID { get; set; }
    public int Tier { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int PriceGold { get; set; }
    public int PriceToken { get; set; }
    public int MinPopularityRequired;
    public int MembersLimit;
    public int PersonalLimit;
    public int SpaceLimit;
    public string Location;

    public FacilityData(JsonData facilityJson)
    {
        ID = facilityJson.ParseToInt("id");
        Tier = facilityJson.ParseToInt("tier");
        Name = facilityJson.ParseToString("name");
        Description = facilityJson.ParseToString("description");
        PriceGold = facilityJson.ParseToInt("cost_gold");
        // The JSON keys differ from the property names here: "cost_tokens" fills PriceToken and
        // "personnel_limit" fills PersonalLimit.
        PriceToken = facilityJson.ParseToInt("cost_tokens");
        MinPopularityRequired = facilityJson.ParseToInt("min_popularity_required");
        MembersLimit = facilityJson.ParseToInt("members_limit");
        PersonalLimit = facilityJson.ParseToInt("personnel_limit");
        SpaceLimit = facilityJson.ParseToInt("space_limit");
        Location = facilityJson.ParseToString("location");
    }
}
