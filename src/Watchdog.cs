/*
 * Raises Elapsed if no Feeding call arrives within one timer interval. Each tick either consumes
 * the fed flag or fires the handlers and stops the timer. The constructor starts the timer, and
 * Start restarts it after it trips.
 */
using System;
using System.Timers;

public class Watchdog
{
	private bool feed;
	private Timer t;
	private Action elapsedHandlers;
	public event Action Elapsed
	{
        add  {  
			lock (this){  
				elapsedHandlers += value;  
			}  
		}
        remove  {  
			lock (this){  
				elapsedHandlers -= value;
			}  
		}
	}  
	
	public Watchdog(int timer){
		t = new Timer(timer);
		t.Enabled = true;  
		feed = false;  
		t.AutoReset = true;

		// System.Timers ticks run on a thread-pool thread, so handlers run off the caller's
		// thread; copying to a local keeps the delegate from changing between the null check and
		// the call.
		t.Elapsed += new ElapsedEventHandler((object sender, ElapsedEventArgs e) => {
			
			if(feed){
				feed = false;
			}else{
				Action f = elapsedHandlers;
				if(f != null) {
					f();
				}
				Stop();
			}
		});
	}

	public void Start()
	{
		t.Start();
	}

	public void Stop()
	{
		t.Stop();
	}

	public void Feeding()
	{
		feed = true;
	}
}
