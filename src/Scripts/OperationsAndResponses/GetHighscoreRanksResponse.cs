/*
 * Reports six long rank values: top, regional and local ranks, each for gyms and for managers. All
 * six are optional members, and their private setters mean only the constructor fills them.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetHighscoreRanksResponse : BaseResponse
    {
        public GetHighscoreRanksResponse()
        {
        }

        /// <summary>
        /// The argument order differs from the property order below: gym rank then manager rank for
        /// each of the top, region and local scopes.
        /// </summary>
        public GetHighscoreRanksResponse(long topGymRank, long topManagerRank, long topRegionGymRank, long topRegionManagerRank, long topLocalGymRank, long topLocalManagerRank)
        {
            TopGymRank = topGymRank;
            TopManagerRank = topManagerRank;
            TopRegionGymRank = topRegionGymRank;
            TopRegionManagerRank = topRegionManagerRank;
            TopLocalGymRank = topLocalGymRank;
            TopLocalManagerRank = topLocalManagerRank;
        }

        [DataMember(Code = 178, IsOptional = true)]
        public long TopGymRank { get; private set; }

        /// <summary>
        /// Codes 10 to 13 carry the region and local ranks, and codes 177 and 178 carry the top
        /// ranks.
        /// </summary>
        [DataMember(Code = 13, IsOptional = true)]
        public long TopLocalGymRank { get; private set; }

        [DataMember(Code = 12, IsOptional = true)]
        public long TopLocalManagerRank { get; private set; }

        [DataMember(Code = 177, IsOptional = true)]
        public long TopManagerRank { get; private set; }

        [DataMember(Code = 11, IsOptional = true)]
        public long TopRegionGymRank { get; private set; }

        [DataMember(Code = 10, IsOptional = true)]
        public long TopRegionManagerRank { get; private set; }
    }
}
