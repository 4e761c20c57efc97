/*
 * Exception carrying the name, address and required write access of a parameter together with the
 * current user's access type, for a write the user's level does not allow. Neither constructor
 * passes a message to the base Exception.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using System;
using Resources = Welnolin.Base.Tool.DeviceContext.Properties.Resources;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;

namespace Welnolin.Base.Tool.DeviceContext.Exceptions
{
    public class ParamWriteException : Exception
    {

        public string ParamName { get; set; }
        public string ParamAddress { get; set; }
        public ParamAccessType ParamWriteAccessType { get; set; }
        public ParamAccessType CurrentUserAccessType { get; set; }

        /// <summary>
        /// Copies the three fields out of valueParam at construction, so later changes to the
        /// parameter do not alter the exception.
        /// </summary>
        public ParamWriteException(IValueParam valueParam, ParamAccessType currentUserAccessType)
        {
            ParamName = valueParam.Name;
            ParamAddress = valueParam.Address;
            ParamWriteAccessType = valueParam.WriteAccessType;
            CurrentUserAccessType = currentUserAccessType;
        }

        /// <summary>
        /// Lets a caller build the exception from separate values when no IValueParam instance is
        /// available.
        /// </summary>
        public ParamWriteException(string paramName, string paramAddress, ParamAccessType paramWriteAccessType, ParamAccessType currentUserAccessType)
        {
            ParamName = paramName;
            ParamAddress = paramAddress;
            ParamWriteAccessType = paramWriteAccessType;
            CurrentUserAccessType = currentUserAccessType;
        }

    }
}
