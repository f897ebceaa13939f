/*
 * Destroys its GameObject once the delay passed to Init has elapsed.
 */
using UnityEngine;

public class Delete_GameObj0 : MonoBehaviour
{
    public void Init(float _time)
    {
        Invoke("Destorythis", _time);
    }
    private void Destorythis()
    {
        Destroy(gameObject);
    }
}
