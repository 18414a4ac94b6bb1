namespace DalleTro.Elements
{
    /// <summary>
    /// プリセット表項目定義ファイル；項目種別
    /// </summary>
    public enum PresetTableDefinitionTypes
    {
        /// <summary>カタログ単位出力可否</summary>
        DeliveryAvailability,
        /// <summary>登録番号</summary>
        PresetNo,
        /// <summary>レイアウト名称</summary>
        PresetName,
        /// <summary>検索単語</summary>
        SearchName,
        /// <summary>大分類</summary>
        CategoryLarge,
        /// <summary>中分類</summary>
        CategoryMiddle,
        /// <summary>小分類</summary>
        CategorySmall,
        /// <summary>用紙番号(1～64)</summary>
        LayoutNo,
        /// <summary>コンテナマスタを使用するか</summary>
        ContainerMaster,
        /// <summary>データセットファイル名</summary>
        DataSet,
        /// <summary>納入期間(開始)</summary>
        DeliveryStartDate,
        /// <summary>納入期間(終了)</summary>
        DeliveryEndDate,
        /// <summary>納入先</summary>
        DeliveryDestination,
        /// <summary>ラベル(プレビュー用文字列)</summary>
        Label,
        /// <summary>Vアイコン</summary>
        VIcon,
        /// <summary>オリジナルイメージファイル</summary>
        OriginalImage,
        /// <summary>納品更新日</summary>
        UpdateDeliveryDate,
        /// <summary>印刷予定日</summary>
        PrintDeliveryDate,
    }
}
