namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{
    /// <summary>
    /// The migration's console texts, from ResourceStrings.resx.
    /// </summary>
    internal static class ResourceStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("IXVEVO.Driver.Tools.PrintQueueAttributes.ResourceStrings", typeof(ResourceStrings).Assembly);
                return resourceMan;
            }
        }
    }
}
