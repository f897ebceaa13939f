using UnityEngine;


public class GUIMemLeakDetector
{
	/// <summary>
	/// Static, so every detector instance shares one report.
	/// </summary>
	public static MemoryTestReport Report;

	//The number of bytes allocated for a float
	public static int floatSize = 4;

	//The number of bytes allocated for a bool
	public static int boolSize = 1;

	void CreateReport()
	{
		// Replaces any earlier report, dropping its readings.
		Report = new MemoryTestReport();

		Report.StartMemory = Profiler.usedHeapSize;
	}

	void StopRecord()
	{
		// Does nothing until CreateReport has run.
		if (Report != null)
		{
			Report.CurrentMemory = Profiler.usedHeapSize;
		}
	}

	private void DumpReport()
	{
		if (Report != null)
		{
			Report.Dump();
		}
	}



}
