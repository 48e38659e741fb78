using UnityEngine;

public class Quit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Application.Quit has no effect when playing in the Editor.
    /// </summary>
    public void leave()
    {
        Application.Quit();
    }
}
