namespace EnterpriseManagerControl.v8
{
    /// <summary>The importer that produced a catalog, as stored in CAT_INFO.PROGRAM_ID.</summary>
    public static class DataImportProcessors
    {
        public enum DataImportProcessorType
        {
            StandardProcessor = 0,
            FenvalorProcessor = 1,
            HaworthProcessor = 2
        }
    }
}
