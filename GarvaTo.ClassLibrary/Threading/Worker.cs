using System.ComponentModel;

namespace GarvaTo.ClassLibrary.Threading
{
    /// <summary>
    /// The BackgroundWorker that WorkersCompany hires. It reports progress, takes cancellation
    /// and remembers the thread that runs its task.
    /// </summary>
    public class Worker : BackgroundWorker
    {
        public Worker()
        {
            // -1 until the company hires the worker and gives it the id of its statistics row.
            m_id = -1;
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        int m_id;
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        System.Threading.Thread m_thread;
        /// <summary>
        /// The thread that runs the current task.
        /// </summary>
        public System.Threading.Thread Thread
        {
            get { return m_thread; }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            m_thread = System.Threading.Thread.CurrentThread;
            base.OnDoWork(e);
        }
    }
}
