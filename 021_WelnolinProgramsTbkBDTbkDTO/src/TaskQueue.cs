/*
 * Represents a task queue as a header and an ordered list of tasks. Two queues are equal when
 * their headers match and their task lists match position by position through Task.Equals, and
 * GetHashCode folds the same two parts. GetEmpty sets only the header; the task list comes from
 * the field initializer as a new empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class TaskQueue : IEquatable<TaskQueue>
    {
        private List<Task> _tasks = new List<Task>();
        private TaskQueueHeader header;
        public List<Task> Tasks { get => _tasks; set { _tasks = value; } }

        public TaskQueueHeader Header { get => header; set => header = value; }

        public bool Equals(TaskQueue other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return header.Equals(other.header)
                && TaskEquals(_tasks, other._tasks);
        }

        public static TaskQueue GetEmpty()
        {
            return new TaskQueue { Header = TaskQueueHeader.GetEmpty() };
        }

        private bool TaskEquals(List<Task> tasks, List<Task> otherTasks)
        {
            // Tasks are compared in order, so the same tasks in a different order make the queues
            // unequal.
            if (tasks.Count != otherTasks.Count)
                return false;

            for (var i = 0; i < tasks.Count; i++)
            {
                if (!tasks[i].Equals(otherTasks[i]))
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TaskQueue)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the header hash by 397 and XORs it with a fold of task hashes, which
                // starts at 17, applies h*31 per task and counts null tasks as 0.
                return ((header != null ? header.GetHashCode() : 0) * 397)
                    ^ (_tasks != null ? _tasks.Aggregate(17, (h, t) => h * 31 + (t != null ? t.GetHashCode() : 0)) : 0);
            }
        }
    }
}
