using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MeldeVex.EConfig
{
    /// <summary>
    /// Configファイル入出力用クラス
    /// </summary>
    [Serializable]
    public class ConfigStream : IDisposable
    {
        /// <summary>
        /// Configファイルの中身
        /// <para>/Configfile content</para>
        /// </summary>
        private Dictionary<string, object> content;

        /// <summary>
        /// ファイルパス
        /// <para>/Config file path</para>
        /// </summary>
        private string path;

        /// <summary>
        /// 初期化フラッグ
        /// <para>/Init flag</para>
        /// </summary>
        private bool init;

        /// <summary>
        /// コンストラクター
        /// <para>/Constructor</para>
        /// </summary>
        /// <param name="path">Config file path</param>
        public ConfigStream(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                //Read data
                this.content = this.read();
            }
            else
            {
                //Init content object
                this.content = new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Configを読み込み
        /// <para>/Read config file</para>
        /// </summary>
        private Dictionary<string, object> read()
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // A file holding any other root type makes this cast throw, and the exception
                // leaves the constructor.
                return (Dictionary<string, object>)bf.Deserialize(fs);
            }
        }

        /// <summary>
        /// ファイルを書き込み
        /// <para>Save file</para>
        /// </summary>
        private bool save()
        {
            //File exist check
            if (File.Exists(path))
            {
                //Yes. Remove it
                File.Delete(path);
            }
            // The old file was just deleted, so this always creates a new file and no bytes from
            // longer earlier content remain.
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, this.content);
                return true;
            }
        }

        /// <summary>
        /// Dictionaryを取得
        /// </summary>
        public Dictionary<string, object> GetContent()
        {
            // This is the live dictionary, so changes made through it reach the file only when a
            // later call saves.
            return content;
        }

        /// <summary>
        /// Keyから値を探し出して返す
        /// </summary>
        public T GetByKey<T>(string key)
        {
            //Does the key exist?
            if (this.content.ContainsKey(key))
            {
                //Yes
                return (T)this.content[key];
            }
            // A missing key gives default(T), for example 0 for int or null for a string. A stored
            // value of another type makes the cast above throw.
            return default(T);
        }

        /// <summary>
        /// Keyから対象値を削除する
        /// <para>you can delete by key with this method/</para>
        /// </summary>
        public bool RemoveByKey(string key)
        {
            if (this.content.ContainsKey(key))
            {
                this.content.Remove(key);
                this.save();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keyから対象値を編集する
        /// <para>You can edit value with this method /</para>
        /// </summary>
        public bool EditValue(string key, object newValue)
        {
            //Does the key exist
            if (this.content.ContainsKey(key))
            {
                //Yes. Edit it
                this.content[key] = newValue;
                // Every edit rewrites the whole file.
                this.save();
                return true;
            }
            //No
            return false;
        }

        /// <summary>
        /// ファイルに対象キーと値を追加する
        /// <para>You can add key and value to file with this method</para>
        /// </summary>
        public void Add(string key, object value)
        {
            // Add only works between BeginInit and EndInit, and it never overwrites a key already
            // loaded from the file, so defaults don't replace stored values. Nothing is written
            // until EndInit.
            if (init && !this.content.ContainsKey(key))
            {
                //Add the key and value
                this.content.Add(key, value);
            }
        }

        /// <summary>
        /// 初期化開始
        /// </summary>
        public void BeginInit()
        {
            this.init = true;
        }

        /// <summary>
        /// 初期化終了処理
        /// </summary>
        public void EndInit()
        {
            this.init = false;
            // Writes every entry added since BeginInit in one save.
            this.save();
        }

        /// <summary>
        /// 対象キーを含むか？
        /// </summary>
        public bool ContainKey(string key)
        {
            if (this.content.ContainsKey(key))
                return true;
            return false;
        }

        /// <summary>
        /// 全データを削除
        /// <para>Delete all data</para>
        /// </summary>
        public void ClearFile()
        {
            // Leaves an empty dictionary in the file rather than deleting it.
            this.content.Clear();
            this.save();
        }

        public void Dispose()
        {
            this.content.Clear();
            // After Dispose every other member throws, and unsaved changes are not written.
            this.content = null;
            this.path = null;
           
            GC.SuppressFinalize(this);
        }
    }
}
