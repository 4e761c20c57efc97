/*
 * Declares reads of archives, events and index archives for project parameters, plus a ReadStatus
 * string. The interface extends INotifyPropertyChanged. DeviceContext.GetProjectReader hands out
 * implementations built for a project and a cancellation token source.
 */
using IParamGroup = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IParamGroup;
using IProject = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IProject;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welnolin.Base.Tool.DeviceContext
{
    public interface IProjectReader : INotifyPropertyChanged
    {
        string ReadStatus { get; }

        /// <summary>
        /// Archive reads come in a list overload and a single-parameter overload, both taking a
        /// start date and an interval count.
        /// </summary>
        void ReadArchive(List<IValueParam> valueParams, DateTime startDate, int intervals);

        void ReadArchive(IValueParam valueParam, DateTime startDate, int intervals);

        /// <summary>
        /// This overload adds an optional upper date limit on top of the index range that the next
        /// overload takes alone.
        /// </summary>
        void ReadEvents(IParamGroup paramGroup, int eventsStartIndex, int eventsEndIndex, DateTime? eventsMaxDateTime);

        void ReadEvents(IParamGroup iParamGroup, int eventsStartIndex, int eventsEndIndex);

        void ReadIndexArchive(IValueParam valueParam, int eventsStartIndex, int eventsEndIndex);
    }
}
