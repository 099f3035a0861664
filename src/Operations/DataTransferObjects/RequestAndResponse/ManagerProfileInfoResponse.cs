/*
 * Response carrying a profile summary of twelve values: two names, a nationality, six counters, a
 * gym type, an authorization level and an optional name color. The long constructor copies each
 * argument into the property of the same name. All setters are private, so code outside the class
 * cannot change the values once the object is built.
 */
using System;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
  public class ManagerProfileInfoResponse : BaseResponse
  {
    public ManagerProfileInfoResponse()
    {
    }

    /// <summary>
    /// Arguments come in the same order the properties are declared. Nationality is Int16, and
    /// GymType and AuthorizationLevel are single bytes, so callers holding int values must cast
    /// them down explicitly before passing them.
    /// </summary>
    public ManagerProfileInfoResponse(
      String managerName
      , String gymName
      , Int16 nationality
      , Int32 cash
      , Int32 prestige
      , Int32 members
      , Int32 trophies
      , Int32 maxTrophies
      , Int32 fighters
      , Byte gymType
      , Byte authorizationLevel
      , int? nameColor
      )
    {
      ManagerName = managerName;
      GymName = gymName;
      Nationality = nationality;
      Cash = cash;
      Prestige = prestige;
      Members = members;
      Trophies = trophies;
      MaxTrophies = maxTrophies;
      Fighters = fighters;
      GymType = gymType;
      AuthorizationLevel = authorizationLevel;
      NameColor = nameColor;
    }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ManagerName)]
    public String ManagerName { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.GymName)]
    public String GymName { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Nationality)]
    public Int16 Nationality { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Cash)]
    public Int32 Cash { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Prestige)]
    public Int32 Prestige { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Members)]
    public Int32 Members { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Trophies)]
    public Int32 Trophies { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.MaxTrophies)]
    public Int32 MaxTrophies { get; private set; }

    /// <summary>
    /// Here Fighters is an Int32 count, while LoginBatchResponse and RefreshRecruitsResponse send a
    /// list of dictionaries under the same DataMemberCodes.Fighters code.
    /// </summary>
    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Fighters)]
    public Int32 Fighters { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.GymType)]
    public Byte GymType { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.AuthorizationLevel)]
    public Byte AuthorizationLevel { get; private set; }

    /// <summary>
    /// This is the only optional member and the only nullable one; a null argument leaves it null.
    /// </summary>
    [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.NameColor)]
    public int? NameColor { get; private set; }
  }
}
