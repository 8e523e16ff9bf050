/*
 * Drives a physics ball through the game states. It stays kinematic until OnGame_Start, and while
 * the state is Playing or Finished each fixed step manages gravity around a height threshold,
 * keeps only vertical motion above it, and records the velocity. A trigger tagged Diamond reports
 * a pickup. A collision tagged Pendulum while Playing swaps the model for prebuilt shards and
 * signals the game manager. Explode launches the shards with the recorded velocity, and
 * OnGame_Continue gives it back to the ball.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LorvaTor;
using UnityEngine;

public class BallBehaviour : LifeCycleAttacher, ICoreLoopEvents, IGameLoopEvents
{
    [Header("References")]
    [NotNull] [SerializeField] private Transform m_BallModel;
    [NotNull] [SerializeField] private Rigidbody m_Rigidbody;
    [NotNull] [SerializeField] private GameObject m_FireParticles;
    [NotNull] [SerializeField] MeshRenderer[] m_ShatterMrs;
    [NotNull] [SerializeField] GameObject m_Shatter;

    /// <summary>
    /// Shard local positions cached in OnCoreLoop_Awake, indexed like m_ShatterMrs, so each
    /// explosion starts from the same layout.
    /// </summary>
    Vector3[] m_ShatterPositions;
    /// <summary>
    /// Set at the end of each processed FixedUpdate, which runs before the physics step, so inside
    /// OnCollisionEnter it still holds the velocity from before the impact.
    /// </summary>
    Vector3 m_VelocityBeforeColliding;

    public float m_heightActivateGravity = 0.5f;
    public float m_modelRotationMultiplierGround = 1;
    public float m_modelRotationMultiplierAir = 1;

    bool m_shouldUseGravity = true;

    public virtual void OnCoreLoop_Awake()
    {
        // Kinematic until OnGame_Start, so the ball does not move before play.
        m_Rigidbody.isKinematic = true;
        m_FireParticles.SetActive(false);

        m_ShatterPositions = new Vector3[m_ShatterMrs.Length];

        for (int i = 0; i < m_ShatterMrs.Length; i++)
        {
            // Each shard gets a frozen, gravity-free rigidbody and a box collider, so it stays in
            // place until Explode releases it.
            var rb = m_ShatterMrs[i].gameObject.AddComponent<Rigidbody>();
            m_ShatterPositions[i] = m_ShatterMrs[i].transform.localPosition;
            rb.isKinematic = true;
            rb.useGravity = false;

            m_ShatterMrs[i].gameObject.AddComponent<BoxCollider>();
        }

        m_Shatter.SetActive(false);
    }

    public virtual void OnCoreLoop_Start()
    {
    }

    public virtual void OnCoreLoop_End()
    {
    }

    public virtual void OnCoreLoop_Update()
    {
        if (GameManager.GameState != eGameState.Playing && GameManager.GameState != eGameState.Finished)
        {
            return;
        }

        // Spins the model about its local X axis from the rigidbody's Z angular velocity, scaled
        // by frame time and by one of two multipliers picked by whether y is above 0.
        if (transform.position.y > 0)
        {
            m_BallModel.Rotate(Vector3.right * m_Rigidbody.angularVelocity.z * -m_modelRotationMultiplierGround * Time.deltaTime);
        }
        else
        {
            m_BallModel.Rotate(Vector3.right * m_Rigidbody.angularVelocity.z * -m_modelRotationMultiplierAir * Time.deltaTime);
        }
    }

    public virtual void OnCoreLoop_FixedUpdate()
    {
        if (GameManager.GameState != eGameState.Playing && GameManager.GameState != eGameState.Finished)
        {
            return;
        }

        // m_shouldUseGravity still holds the previous step's height test, so a ball that was at or
        // below the threshold and is now rising has gravity switched off; it comes back on only
        // above m_heightActivateGravity.
        if (m_Rigidbody.velocity.y > 0 && !m_shouldUseGravity)
        {
            m_Rigidbody.useGravity = false;
        }

        if (transform.position.y > m_heightActivateGravity)
        {
            m_shouldUseGravity = true;

            m_Rigidbody.useGravity = true;
        }
        else
        {
            m_shouldUseGravity = false;
        }

        // Uses >= where the test above uses >, so a ball exactly at the threshold loses its
        // sideways motion while its gravity flag is cleared.
        if (transform.position.y >= m_heightActivateGravity)
        {
            m_Rigidbody.velocity = new Vector3(0, m_Rigidbody.velocity.y, 0);
        }

        m_VelocityBeforeColliding = m_Rigidbody.velocity;
    }

    private void OnCollisionEnter(Collision c)
    {
        // Hits outside Playing are ignored, including during Finished, when the fixed-step logic
        // still runs.
        if (GameManager.GameState != eGameState.Playing)
        {
            return;
        }

        if (c.collider.CompareTag("Pendulum"))
        {
            // Explode runs up to its first yield inside this call, so the shards are released
            // before the game manager is notified.
            StartCoroutine(Explode());

            GameManager.OnGame_OnGamePreOver();
        }
    }

    private void OnTriggerEnter(Collider i_Collider)
    {
        if (GameManager.GameState != eGameState.Playing)
        {
            return;
        }

        if (i_Collider.CompareTag("Diamond"))
        {
            Managers.Instance.Local.Diamonds.OnDiamondPickUp();
        }
    }

    private IEnumerator Explode()
    {
        m_BallModel.gameObject.SetActive(false);

        m_Rigidbody.isKinematic = true;

        m_Shatter.SetActive(true);

        // Each shard is reset to its cached spot and unfrozen. It gets the saved velocity plus a
        // random force with each component between -20 and 20, and its gravity turns on after its
        // own 0.1 to 0.5 second delay.
        for (int i = 0; i < m_ShatterMrs.Length; i++)
        {
            var rb = m_ShatterMrs[i].gameObject.GetComponent<Rigidbody>();

            rb.transform.localPosition = m_ShatterPositions[i];
            rb.isKinematic = false;

            rb.velocity = m_VelocityBeforeColliding;
            rb.AddForce(new Vector3(UnityEngine.Random.Range(-1f,1f), UnityEngine.Random.Range(-1f,1f), UnityEngine.Random.Range(-1f,1f)) * 20f);

            StartCoroutine(EnableGravityIn(UnityEngine.Random.Range(0.1f,0.5f), rb));
        }

        yield return 0;
    }

    private IEnumerator EnableGravityIn(float t, Rigidbody body)
    {
        yield return new WaitForSeconds(t);
        body.useGravity = true;
    }

    public void StartFire()
    {
        m_FireParticles.SetActive(true);
    }

    public void ExtinguishFire()
    {
        m_FireParticles.SetActive(false);
    }

    public void OnGame_ModeSelection(eGameMode i_GameMode)
    {
    }

    public void OnGame_Start()
    {
        m_Rigidbody.isKinematic = false;
    }

    public void OnGame_Reset()
    {
    }

    public void OnGame_Pause()
    {
    }

    public void OnGame_UnPause()
    {
    }

    /// <summary>
    /// Undoes Explode with the velocity saved before the impact.
    /// </summary>
    public void OnGame_Continue()
    {
        m_BallModel.gameObject.SetActive(true);
        m_Rigidbody.velocity = m_VelocityBeforeColliding;

        m_Rigidbody.isKinematic = false;

        m_Shatter.SetActive(false);
    }

    public void OnGame_OnGamePreOver()
    {
    }

    public void OnGame_OnGameOver()
    {
    }
}
