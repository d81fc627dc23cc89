using System;

namespace DocTemplate
{
    /// <summary>
    /// Tells the links that mark a field from ordinary ones. A field link's target is
    /// "field:" followed by the field's key (URL-escaped where the editor escaped it),
    /// e.g. "field:LastName".
    /// </summary>
    public class SubstituationTargetMatcher
    {
        private const string _FieldPrefix = "field:";

        /// <summary>
        /// Returns the field's key for a field link's target, null for any other link.
        /// </summary>
        public string GetSubstituationTarget(string target)
        {
            if (target == null || !target.StartsWith(_FieldPrefix, StringComparison.OrdinalIgnoreCase))
                return null;

            return Uri.UnescapeDataString(target.Substring(_FieldPrefix.Length));
        }
    }
}
