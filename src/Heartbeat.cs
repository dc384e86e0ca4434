/*
 * Runs registered actions on fixed periods. A 100 ms system timer advances a shared millisecond
 * counter. For each period key that divides the counter evenly, it pushes that period's actions
 * onto ExecuteQueues instead of calling them. AddLoop and DelLoop edit the shared table under the
 * same lock the timer callback takes.
 */
using System;
using System.Collections.Generic;
using System.Timers;

public static class Heartbeat
{

    //运行实时器.
    private static Timer t;
    //实时器计数器
    private static long counttime = 0;

    /// <summary>
    /// 创建线程锁
    /// </summary>
    private static Object lockobj = new object();
    /// <summary>
    /// 心跳方法列表
    /// </summary>
    public static Dictionary<int, List<Action>> LoopList { get; set; }
    public static void AddLoop(int time, Action action)
    {

        lock (lockobj)
        {
            
            if (LoopList.ContainsKey(time))
            {
                LoopList[time].Add(action);
            }
            else
            {
                LoopList[time] = new List<Action>();
                LoopList[time].Add(action);
            }
        }
    }
    public static void DelLoop(int time, Action action)
    {
        lock (lockobj)
        {
            if (LoopList.ContainsKey(time))
            {
                LoopList[time].Remove(action);
            }
        }
    }

    static Heartbeat()
    {
        LoopList = new Dictionary<int, List<Action>>();

        //创建实时器
        t = new Timer(100);
        //使用实时器
        t.Enabled = true;
        t.Elapsed += delegate(System.Object sender, ElapsedEventArgs e) {
            counttime += 100;
            lock (lockobj)
            {
                foreach (var key in LoopList.Keys)
                {
                    // The counter only takes multiples of 100, so a period fires at the common
                    // multiples. E.g. 230 matches when counttime is 2300, 4600 and so on, which is
                    // every 2.3 s, not every 230 ms.
                    if (counttime % key == 0)
                    {
                        foreach (Action action in LoopList[key])
                        {
                            ExecuteQueues.Push(action);
                        }
                    }
                }
            }
        };
    }
}
