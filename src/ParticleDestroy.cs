using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    public ParticleSystem[] particleList;
    void Start()
    {
        // Child slots without a particle system stay null.
        particleList = new ParticleSystem[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (transform.GetChild(i).particleSystem != null)
            {
                particleList[i] = this.transform.GetChild(i).particleSystem;
            }

        }
    }

	private void LateUpdate()
	{
		var flag = true;
		foreach (var i in particleList)
		{
			// Null slots are skipped, so a child without particles does not stop the object
			// from being destroyed.
			if (i != null && i.IsAlive())
			{
				flag = false;
			}
		}
        if (flag)
		{
			Destroy(this.gameObject);
		}
	}
}
