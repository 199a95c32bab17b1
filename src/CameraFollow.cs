using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float deadZoneRadius = 2f;
    
    private Transform playerTarget;

    private void Start()
    {
        FindPlayer();
    }

    /// <summary>
    /// LateUpdate, so the camera moves after the player has moved this frame.
    /// </summary>
    private void LateUpdate()
    {
        // Until a Player-tagged object exists the camera stays put and retries every frame.
        if (playerTarget == null)
        {
            FindPlayer();
            return;
        }

        // Координаты игрока (без Z)
        Vector3 playerPosition = playerTarget.position;
        
        // Координаты камеры (без Z)
        Vector3 cameraPosition = transform.position;
        // Z is copied from the camera so the distance covers only the XY plane and the camera
        // keeps its depth.
        playerPosition.z = cameraPosition.z;

        // Проверяем, далеко ли игрок от центра камеры
        if (Vector3.Distance(cameraPosition, playerPosition) > deadZoneRadius)
        {
            // Вычисляем направление от камеры к игроку
            Vector3 direction = (playerPosition - cameraPosition).normalized;
            
            // Целевая позиция - это позиция на границе мёртвой зоны
            Vector3 targetPosition = playerPosition - direction * deadZoneRadius;
            // The camera stops exactly deadZoneRadius from the player: radius 2 with the player 5
            // units away moves the camera 3 units toward it.
            targetPosition.z = cameraPosition.z;

            // Перемещаем камеру к целевой позиции (мгновенное перемещение)
            transform.position = targetPosition;
        }
    }

    private void FindPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerTarget = player.transform;
        }
    }

    // Визуализация мёртвой зоны в редакторе
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, deadZoneRadius);
    }
}
