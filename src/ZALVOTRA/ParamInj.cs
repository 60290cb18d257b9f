/*
 * Pairs one injector data record with its list of test entries; both public fields start null.
 */
namespace ZALVOTRA
{
    public class ParamInj
    {
        public ParamDataInj.InjectorData injectorData; 

        public System.Collections.Generic.List<ParamDataInj.InjectorData.TestData> InjectorTestDataList;
        
    }
}
