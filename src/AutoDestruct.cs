/**
 * Archivo de destrucción de las piezas cuando van muy atrás
 */

using UnityEngine;

public class AutoDestruct : MonoBehaviour
{
    public float timeOut = 1;
    public bool detachChildren = false;
    public GameObjectPool pool;


    //Metodo para la destrucción de poll (?) de gameobjects
    public void DestroyTimed(float delay)
    {
        // The renderer is hidden at once, and the object is removed only after delay seconds.
        GetComponent<Renderer>().enabled = false;
        Invoke("DestroyNow", delay);
    }

    // Arma el metodo para la destrucción de los objetos que se generan post explosion de bloques
    public void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }

        // This stops a pending timed DestroyNow, so a direct call and the delayed call do not both
        // run.
        CancelInvoke();

        if (pool != null)
        {
            pool.Destroy(gameObject);
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    void Update()
    {
        // Verificación de que el gameobject se encuentre en la "posición" correcta
        if (transform.position.z >= Camera.main.transform.position.z + 56f)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
