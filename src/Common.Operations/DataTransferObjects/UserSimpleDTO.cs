/*
 * Carries a user's id, first name, last name and level, each marked required and each with a
 * private setter.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class UserSimpleDTO : BaseDTO
    {
        public UserSimpleDTO() : base()
        {

        }

        /// <summary>
        /// Fills Id and both names. Level is not a parameter, so it keeps its default of 0.
        /// </summary>
        public UserSimpleDTO(long id, string firstName, string lastName) : base()
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
        }

        [DataMember(Code = (byte)187, IsOptional = false)]
        public string FirstName { get; private set; }

        [DataMember(Code = (byte)225, IsOptional = false)]
        public long Id { get; private set; }

        [DataMember(Code = (byte)186, IsOptional = false)]
        public string LastName { get; private set; }

        [DataMember(Code = (byte)150, IsOptional = false)]
        public byte Level { get; private set; }
    }
}
