/*
 * Carries the tournament list in a server response. The tournaments travel as byte-keyed
 * dictionaries under required data member code 193. The constructor builds them from
 * TournamentDTOs, and GetTournament turns them back into DTOs.
 */
using Common.Operations.DataTransferObjects.Tournament;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class ListTournamentsResponse : BaseResponse
  {
    /// <summary>
    /// Leaves Tournaments null; the private setter means only this class can assign it.
    /// </summary>
    public ListTournamentsResponse()
    {
    }

    public ListTournamentsResponse(IEnumerable<TournamentDTO> tournaments)
    {
      Tournaments = tournaments.ToDictionaryList<TournamentDTO>();
    }

    [DataMember(Code = 193, IsOptional = false)]
    public List<Dictionary<Byte, Object>> Tournaments { get; private set; }
  }

  public static class ListTournamentsResponseExt
  {
    public static IEnumerable<TournamentDTO> GetTournament(this ListTournamentsResponse response)
    {
      return response.Tournaments.ToDTOEnumerable<TournamentDTO>();
    }
  }
}
