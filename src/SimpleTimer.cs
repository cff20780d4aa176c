/*
 * Measures wall-clock milliseconds with DateTime.Now, independent of Unity's frame time. Elapsed
 * time can be read only between start and makeInactive; otherwise getElapsedTime throws.
 */
using System;

public class SimpleTimer {
	
	private DateTime StartTime;
	private DateTime LastTime;
	private bool running;
	private double pausedTime;
	private bool paused;
	private DateTime pauseTime;

	public SimpleTimer() {}

	public double ElapsedTime {
		get { return getElapsedTime (); }
	}
		
	public void start () { 
		StartTime = DateTime.Now;
		running = true;
	}

	public void restart () { start(); }

	public double getElapsedTime (){
		if(!running) {
			throw new Exception ("SimpleTimer not running! Must call start() prior to querying the Elapsed Time.");
		}
		// While paused, the reading stays fixed at the moment pause was called.
		if (paused) {
			return (pauseTime - StartTime).TotalMilliseconds;
		}
		LastTime = DateTime.Now;
		TimeSpan timeDiff = LastTime - StartTime;
		return timeDiff.TotalMilliseconds;
	}



	/// <summary>
	/// Reads first, then restarts, so the value returned covers the interval up to this call.
	/// </summary>
	public double GetElapsedTimeAndRestart () {
		double temp = getElapsedTime ();
		restart ();

		return temp;
	}

	public void makeInactive() {
		running = false;
	}

	public bool isRunning() {
		return running;
	}

	public void pause() {
		pauseTime = DateTime.Now;
		paused = true;
	}

	public void resume() {
		paused = false;
	}

}
