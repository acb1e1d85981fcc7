using System;

namespace Mivolix.Action.Dropbox
{
    public static class ActionFactory
    {
        /// <summary>
        /// The Dropbox action type's Guid.
        /// </summary>
        public static readonly Guid _dropBoxActionGuid = new Guid("63bd67cd-6902-4051-83c8-af988a7c9fd7");
    }
}
