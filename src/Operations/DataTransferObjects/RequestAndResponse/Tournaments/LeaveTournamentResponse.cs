/*
 * Response that adds no data members to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class LeaveTournamentResponse : BaseResponse
  {
    public LeaveTournamentResponse()
    {
    }
  }
}
