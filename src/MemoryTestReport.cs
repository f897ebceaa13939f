using UnityEngine;

/// <summary>
/// Heap use read at the start of a memory test and at its end; Dump logs both and the growth.
/// </summary>
public class MemoryTestReport
{
    public long StartMemory;
    public long CurrentMemory;

    public void Dump()
    {
        Debug.Log(string.Format("Memory test: start {0} bytes, current {1} bytes, grown {2} bytes",
            StartMemory, CurrentMemory, CurrentMemory - StartMemory));
    }
}
