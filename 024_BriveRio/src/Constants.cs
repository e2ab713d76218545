namespace BriveRio
{
    internal static class Constants
    {
        // Application
        public const string CACApplicationName = "BriveRio";
        public const string ApplicationPipeName = "BriveRioPipe";
        public const string LoopbackAddress = "http://127.0.0.1";
        // Setup an expiration timer for the welcome and signout pages
        public const int RedirectTimeoutDuration = 600; // seconds

        // Infinity Test keys
        public const string Auth0TenantInfinityTest = "auth.infinity-test.example";
        public const string Auth0CacClientIdInfinityTest = "INFINITY_TEST_CLIENT_ID";

        // Infinity Staging keys
        public const string Auth0TenantStaging = "auth.infinity-staging.example";
        public const string Auth0CacClientIdStaging = "STAGING_CLIENT_ID";
        
        // Mitavan Test keys
        public const string Auth0TenantMitavanTest = "auth.test.example";
        public const string Auth0CacClientIdMitavanTest = "TEST_CLIENT_ID";

        // Mitavan Prod keys
        public const string Auth0TenantMitavanProd = "auth.prod.example";
        public const string Auth0CacClientIdMitavanProd = "PROD_CLIENT_ID";

        public const string Auth0AudienceTest = "https://api.test.example";
        public const string Auth0AudienceProd = "https://api.prod.example";

        public static readonly int[] PortList = {
                            49739,
                            50197,
                            58467,
                            62866,
                            62072,
                            55953,
                            61474,
                            56378,
                            62745,
                            52609
                        };
    }
}
