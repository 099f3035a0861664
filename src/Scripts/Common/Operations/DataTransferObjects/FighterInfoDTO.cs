/*
 * Carries a fighter's names, nationality, ethnicity, city, weight, height and age on top of the
 * appearance, gender and skin type held by FighterAppearanceDTO, with each property tagged by a
 * byte code through DataMember. The extension class turns this raw data into display text: full
 * name, height in feet, inches and centimetres, weight in pounds and kilograms, and a weight class
 * name looked up in grid storage by weight. Weight and Height are bytes, so they range from 0 to
 * 255.
 */
using System;
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using Obravel.Storage;
using Common.Enums;
using Common.Helpers;
using System.Collections.Generic;
namespace Common.Operations.DataTransferObjects
{
    public class FighterInfoDTO  : FighterAppearanceDTO
    {
        public FighterInfoDTO()
        {

        }


        /// <summary>
        /// Appearance, gender and skin type go to the base constructor, and the rest are set here;
        /// this class has no gender property of its own.
        /// </summary>
        public FighterInfoDTO(
            string firstName,
            string lastName,
            byte natonalityId,
            byte ethnicityId,
            Int16 cityId,
            byte gender,
            byte weight,
            byte height,
            byte age,
            int appearance,
            byte skinType
            ):base(appearance,gender,skinType)
        {
            FirstName = firstName;
            LastName = lastName;
            NatonalityId = natonalityId;
            EthnicityId = ethnicityId;
            CityId = cityId;
            Weight = weight;
            Height = height;
            Age = age;
        }


        

        [DataMember(Code = (Byte)128, IsOptional = false)]
        public byte Age { get; set; }

        [DataMember(Code = (Byte)132, IsOptional = false)]
        public Int16 CityId { get; set; }

        [DataMember(Code = (Byte)133, IsOptional = false)]
        public byte EthnicityId { get; set; }

        [DataMember(Code = (Byte)187, IsOptional = false)]
        public string FirstName { get; set; }

        [DataMember(Code = (Byte)129, IsOptional = false)]
        public byte Height { get; set; }

        [DataMember(Code = (Byte)186, IsOptional = false)]
        public string LastName { get; set; }

        [DataMember(Code = (Byte)134, IsOptional = false)]
        public byte NatonalityId { get; set; }

        [DataMember(Code = (Byte)130, IsOptional = false)]
        public byte Weight { get; set; }
    }

    public static class FighterInfoDTOExt
    {
        public static Dictionary<AppearanceTypes, Byte> GetAppearance(this FighterInfoDTO fighterInfoDTO)
        {
            return AppearanceHelper.Deserialize(fighterInfoDTO.Appearance);
        }

        public static string GetFullname(this FighterInfoDTO fighterInfoDTO)
        {
            return string.Format("{0} {1}", fighterInfoDTO.FirstName, fighterInfoDTO.LastName);
        }

        public static string GetHeightString(this FighterInfoDTO fighterInfoDTO)
        {
            // Height is read as centimetres and rounded to whole inches. For example, 180 cm gives
            // 70.87, which rounds to 71, or 5 feet with 11 inches left over, shown as 5' 11"
            // (180CM).
            int inches = (int)Math.Round(fighterInfoDTO.Height * 0.393701f);

            int outPut1 = inches / 12;
            inches %= 12;
            string trimmedString = string.Format("{0}\' {1}\"  ({2}CM)", outPut1, inches, fighterInfoDTO.Height);
            return trimmedString;
        }

        public static string GetWeightClassSecondString(this FighterInfoDTO fighterInfoDTO)
        {
            // Weight is read as kilograms and rounded to whole pounds. For example, 70 kg gives
            // 154.32, shown as 154lb (70kg).
            return string.Format("{0}lb ({1}kg)", (int)Math.Round(fighterInfoDTO.Weight * 2.20462f), fighterInfoDTO.Weight);
        }
        public static string GetWeightClassString(this FighterInfoDTO fighterInfoDTO)
        {
            // Uses the same pounds figure as above, prefixed by the weight class name, which is
            // empty when no class matches.
            return string.Format("{0}: {1}lb ({2}kg)", fighterInfoDTO.WeightClass(), (int)Math.Round(fighterInfoDTO.Weight * 2.20462f), fighterInfoDTO.Weight);
        }

        public static bool isMale(this FighterInfoDTO fighterInfoDTO)
        {
            // Only a Gender of 2 counts as not male, and every other value, including 0, returns
            // true.
            return fighterInfoDTO.Gender == 2 ? false : true;
        }

        public static string WeightClass(this FighterInfoDTO fighterInfoDTO)
        {
            // The lookup can return null for a weight with no matching class, and that case yields
            // an empty string instead of throwing.
            WeightClassGRSI weightClassGRSI = Obravel.Storage.Storage.GetGrid<WeightClassGSI>().GetWeightClass(fighterInfoDTO.Weight);
            return weightClassGRSI != null ? weightClassGRSI.Name : string.Empty;
        }
    }
}
