using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    /// <summary>
    /// DictionaryValue must also be serializable for instances to serialize.
    /// </summary>
    [Serializable]
    public sealed class PreparationInfo
    {
        /// <summary>
        /// Every reference starts as null and RecipeNumber as 0. Null in RecipePrice or RecipeCount
        /// means the value was not given.
        /// </summary>
        public PreparationInfo()
        {
        }

        public DateTime Date { get; set; }
        
        /// <summary>
        /// Диагноз
        /// </summary>
        public DictionaryValue Diagnosis { get; set; }

        public DictionaryValue Preparation { get; set; }

        public String Dose { get; set; }

        public Boolean HasRecipe { get; set; }

        public Boolean CourseWasEnded { get; set; }

        public String RecipeSerie { get; set; }

        /// <summary>
        /// RecipeNumber is not nullable, so an unset number reads as 0 and cannot be told apart
        /// from an actual 0.
        /// </summary>
        public Int32 RecipeNumber { get; set; }

        public decimal? RecipePrice { get; set; }

        /// <summary>
        /// Кол-во ед медикаментов в рецепте
        /// </summary>
        public Int32? RecipeCount { get; set; }
        
        public DictionaryValue PaymentType { get; set; } // DictionaryValue

        /// <summary>
        /// врач выписавший рецепт
        /// </summary>
        public DictionaryValue StaffMember { get; set; }

        /// <summary>
        /// Аптека отпустившая препарат
        /// </summary>
        public DictionaryValue Pharmacy { get; set; }

        /// <summary>
        /// Льгота для данного пациента на данный препарат
        /// </summary>
        public DictionaryValue Privileges { get; set; }


        /// <summary>
        /// ID пациента препарата
        /// </summary>
        public Guid PatientId { get; set; }

        /// <summary>
        /// false - новый ППП
        /// </summary>
        public Boolean IsNotNew { get; set; }
        
    }
}
