/*
 * Keeps the player's user id and UUID. BaseSaveData.Save stores the id and decrypts the given
 * encrypted UUID with Triple DES using the class key and the given IV. SaveData adds a file on
 * Android external storage: its constructor builds the path from the service name's SHA-1 hash and
 * reads both values back, and its Save writes them, each XORed byte by byte with Rand and stored
 * as hex, before persisting the file.
 */
using System;
using System.Text;
using Donuts.Network;
using NetworkModel;
using UnityEngine;

// ユーザIDとUUIDを保持するクラスの基底
public abstract class BaseSaveData
{
    protected const string UserIDSaveKey = "pid";
    protected const string UUIDSaveKey = "id";

    private const string EncKey = "ENCRYPTION_KEY_PLACEHOLDER";

    // ユーザID
    public int UserID { get; protected set; }

    // ユーザ識別子
    public string UUID { get; protected set; }

    protected BaseSaveData() { }

    public string DecryptUUID(string encUUID, string iv)
    {
        return NetworkUtil.DecryptByTripleDES(EncKey, iv, encUUID);
    }

    /// <summary>
    /// 引数をもとにデータを保持する
    /// </summary>
    public virtual void Save(int userId, string encUUID, string iv)
    {
        this.UserID = userId;
        this.UUID = DecryptUUID(encUUID, iv);
    }
}

// プレイヤーごとのデータを保持するクラス
// ユーザ情報のみプレイヤーごとに保持
public class SaveData : BaseSaveData
{
    readonly byte[] Rand =
    {
        00, 00, 00, 00, 00, 00, 00, 00, 00, 00,
        00, 00, 00, 00, 00, 00, 00, 00, 00, 00,
        00, 00, 00, 00, 00, 00, 00, 00, 00, 00,
        00, 00, 00, 00, 00, 00
    };

    private OldDataFile data;

    public SaveData(string service)
    {
        var path = new StringBuilder();
        using (var environment = new AndroidJavaClass("android.os.Environment"))
        using (var storage = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
        {
            // The folder is appended first and the hash after it, so the file sits inside that
            // folder: storage root, the folder, then 40 lowercase hex digits from the 20-byte
            // SHA-1, then .kc.
            path.Append(storage.Call<string>("toString"));
            path.Append("/.t7s/");
        }

        var folder = path.ToString();
        if (!System.IO.Directory.Exists(folder))
        {
            System.IO.Directory.CreateDirectory(folder);
        }

        var sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        var hash = sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes(service));

        foreach (var i in hash)
        {
            path.Append(string.Format("{0,0:x2}", i));
        }

        data = new OldDataFile(path + ".kc");

        // ロード
        if (data.ContainsKey(UserIDSaveKey))
        {
            // A missing key leaves UserID at 0 or UUID at null; a stored id that is not a number
            // makes Int32.Parse throw.
            UserID = Int32.Parse(decrypt(data[UserIDSaveKey]));
        }

        if (data.ContainsKey(UUIDSaveKey))
        {
            UUID = decrypt(data[UUIDSaveKey]);
        }
    }

    public override void Save(int userId, string encUUID, string iv)
    {
        base.Save(userId, encUUID, iv);

        // 保存
        data[UserIDSaveKey] = encrypt(UserID.ToString());
        data[UUIDSaveKey] = encrypt(UUID);

        data.Save();
    }

    public void Delete()
    {
        data.Delete();
    }

    private string decrypt(string str)
    {
        // Reads two hex digits per byte, e.g. an 8-character string gives 4 bytes; only the first
        // Rand.Length bytes are filled, each XORed with the Rand byte at the same index.
        byte[] src = new byte[str.Length / 2];
        for (int i = 0; i < Mathf.Min(src.Length, Rand.Length); i++)
        {
            byte b = Convert.ToByte(str.Substring(i * 2, 2), 16);
            src[i] = (byte)(b ^ Rand[i]);
        }
        return System.Text.Encoding.ASCII.GetString(src);
    }

    private string encrypt(string str)
    {
        var sb = new StringBuilder();
        // Handles at most Rand.Length characters, XORing each with Rand at the same index and
        // writing the result in base 16.
        for (int i = 0; i < Mathf.Min(str.Length, Rand.Length); i++)
        {
            sb.Append(Convert.ToString(str[i] ^ Rand[i], 16));
        }

        return sb.ToString();
    }
}
