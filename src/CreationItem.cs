using UnityEngine;

public class CreationItem : MonoBehaviour
{
    public GameObject myPrefab;


    // Start is called before the first frame update
    void Start()
    {
        // Spawns one copy of myPrefab at the world origin when the scene starts.
        Instantiate(myPrefab, new Vector3(0, 0, 0), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
