/*
 * Spawns a confetti burst of prefab instances each time it is enabled and destroys them when
 * disabled. CreateParticles gives each particle a prefab, spawn point, launch velocity, spin,
 * color and scale. FixedUpdate then applies drag, gravity and rotation every physics step. Motion
 * is computed in canvas units and converted by the parent Canvas's scale. Enabling again clears
 * the old burst before making a new one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ConfettiAnimation : MonoBehaviour
{
    [SerializeField]
    int ammount = 100;

    [SerializeField]
    SpawnRect[] spawnRects;

    [SerializeField]
    GameObject[] prefabs;

    [SerializeField]
    Color[] colors;

    [SerializeField]
    float startSpeed = 2000;

    [SerializeField]
    float startSpeedRandomFactor = 0.5f;

    [SerializeField]
    float startRotationSpeed = 300f;

    [SerializeField]
    float rotationSpeedRandomFactor = 0.5f;

    [SerializeField]
    float dragFactor = 0.001f;

    [SerializeField]
    float gravity = 1500f;

    [SerializeField]
    float angleRange = 45;

    [SerializeField]
    float particlesScaler = 1f;

    /// <summary>
    /// Filled by CreateParticles. ClearParticles replaces it with an empty list, which must happen
    /// first so Add has a list.
    /// </summary>
    List<ConfettiParticle> particles;

    float scaleFactor;

    #region monobehavior

    void OnEnable()
    {
        // World scale of the parent Canvas. Velocities are multiplied by it when moving, so the
        // burst looks the same at any canvas scale. A Canvas must exist above this object.
        scaleFactor = GetComponentInParent<Canvas>().transform.lossyScale.x;

        ClearParticles();
        CreateParticles();
        // Enabling again restarts the burst and calls PlayConfetti again.
        Singleton<SoundManager>.Instance.PlayConfetti();
    }

    void OnDisable()
    {
        ClearParticles();
    }

    void FixedUpdate()
    {
        if (particles != null)
        {
            // Drag grows with speed squared: at speed 2000, dragFactor 0.001 and a 0.02 s step it
            // removes 80, while gravity removes 30. Inside FixedUpdate, Time.deltaTime equals the
            // fixed step.
            foreach(ConfettiParticle particle in particles)
            {
                //move 2D
                particle.velocity -= particle.velocity.normalized * Mathf.Pow(particle.velocity.magnitude, 2) * Time.deltaTime * dragFactor;
                particle.velocity -= new Vector2(0, 1) * gravity * Time.deltaTime;
                // Multiplying by scaleFactor turns canvas-unit velocity into world movement.
                particle.transform.position = (Vector2)particle.transform.position + particle.velocity * Time.deltaTime * scaleFactor;

                //remain on 2D
                particle.transform.localPosition = particle.transform.localPosition.ChangeZ(0);

                //rotate 3D
                particle.transform.Rotate(particle.rotationSpeed * Time.deltaTime);
            }
        }
    }

    #endregion
    #region private logic

    void CreateParticles()
    {
        for(int i = 0; i < ammount; i++)
        {
            ConfettiParticle particle = new ConfettiParticle();

            // Assigns prefabs in order, in even blocks. With 100 particles and 3 prefabs, i 0–25
            // get index 0, 26–74 get 1, and 75–99 get 2, since Mathf.RoundToInt rounds 0.5 to
            // even.
            int prefabPosition = Mathf.RoundToInt(((float)i / ammount) * (prefabs.Length - 1));
            prefabPosition = Mathf.Clamp(prefabPosition, 0, prefabs.Length - 1);
            GameObject prefab = prefabs[prefabPosition];
            GameObject instance = Instantiate(prefab, transform);
            particle.transform = instance.transform;
            particle.transform.SetParent(transform);

            //spawn
            int spawnRectNum = i / (ammount / spawnRects.Length);
            // Integer division splits particles into one block per rect. With 100 particles over 3
            // rects the block size is 33, and particle 99 computes 3, which is clamped to the last
            // rect.
            SpawnRect spawn = spawnRects[Mathf.Clamp(spawnRectNum, 0, spawnRects.Length - 1)];
            instance.transform.position = spawn.GetRandomPosition();

            //remain on 2D
            instance.transform.localPosition = instance.transform.localPosition.ChangeZ(0);

            //setup velocity
            float angle = Random.Range(-angleRange / 2, angleRange / 2);
            // Angle 0 points straight up, because sin gives x and cos gives y. With angleRange 45,
            // particles launch within 22.5° of vertical.
            particle.velocity = new Vector2(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad));
            // With startSpeed 2000 and factor 0.5, the speed is random between 1000 and 3000.
            particle.velocity *= startSpeed * Random.Range(1f - startSpeedRandomFactor, 1f + startSpeedRandomFactor);

            //setup rotation speed
            particle.rotationSpeed = new Vector3(Random.value, Random.value, Random.value);
            // Each axis gets a random 0–1 share of the base spin, which Rotate applies as degrees
            // per second.
            particle.rotationSpeed *= startRotationSpeed * Random.Range(1f - rotationSpeedRandomFactor, 1f + rotationSpeedRandomFactor);

            //set color
            particle.transform.GetComponent<Image>().color = colors.RandomElement();

            //scale
            particle.transform.localScale = prefab.transform.localScale * particlesScaler;

            particles.Add(particle);
        }
    }

    void ClearParticles()
    {
        if (particles != null)
        {
            foreach (ConfettiParticle particle in particles)
            {
                // Destroys each instance the previous burst created.
                Destroy(particle.transform.gameObject);
            }
        }
        particles = new List<ConfettiParticle>();
    }

    #endregion
    #region classes

    class ConfettiParticle
    {
        public Transform transform;
        public Vector2 velocity;
        public Vector3 rotationSpeed;
    }

    [System.Serializable]
    class SpawnRect
    {
        public Transform leftPointUp;
        public Transform leftPointDown;
        public Transform rightPointUp;
        public Transform rightPointDown;

        /// <summary>
        /// Bilinear pick: a random x picks matching points on the top and bottom edges, and a
        /// random y picks between those two points. The four corners can form any quadrilateral.
        /// </summary>
        public Vector2 GetRandomPosition()
        {
            Vector2 randomPoint = new Vector2(Random.value, Random.value);
            Vector2 upPoint = Vector2.Lerp(leftPointUp.position, rightPointUp.position, randomPoint.x);
            Vector2 downPoint = Vector2.Lerp(leftPointDown.position, rightPointDown.position, randomPoint.x);
            Vector2 retValue = Vector2.Lerp(downPoint, upPoint, randomPoint.y);
            return retValue;
        }
    }

    #endregion
}
