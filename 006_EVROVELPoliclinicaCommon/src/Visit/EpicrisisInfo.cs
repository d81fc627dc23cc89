/*
 * Serializable holder grouping the dispensary, stage check-up and yearly epicrisis records; each
 * property only reads or writes its backing field, and any record left unset stays null.
 */
using System;
namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class EpicrisisInfo
    {
        public DispensaryEpicrisisInfo DispensaryEpicrisis { get => _Dispensary; set => _Dispensary = value; }
        public StageCheckUpEpicrisisInfo StageCheckUpEpicrisis { get => _StageCheckUp; set => _StageCheckUp = value; }
        public YearlyEpicrisisInfo YearlyEpicrisis { get => _Yearly; set => _Yearly = value; }

        private DispensaryEpicrisisInfo _Dispensary;
        private StageCheckUpEpicrisisInfo _StageCheckUp;
        private YearlyEpicrisisInfo _Yearly;
    }
}
