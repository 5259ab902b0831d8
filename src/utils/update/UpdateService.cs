/*
 * Runs the automatic update check once a day on a timer.
 */
using printtransfer.utils;
using System;
using System.Timers;

namespace printtransfer.utils.update
{
    public class UpdateService
    {
        private System.Timers.Timer _timer;

        public void StartPeriodicCheck()
        {
            // 86400000 ms is 24 hours. The first check fires only after one full interval, and the
            // timer repeats because AutoReset defaults to true.
            _timer = new System.Timers.Timer(86400000); // 每24小时检测一次
            _timer.Elapsed += async (sender, e) => await UpdateUtils.AutoCheckUpdateAsync();
            _timer.Start();
        }
    }
}
