/*
 * Serializable market config row naming its random type and the random detail group it draws from.
 */
using UnityEngine;
using System;

[System.Serializable]
    public class ConfigMarketRecord
    {
        public int id;
        public string market_name;
        public string description;
        public RandomType random_type;
        public int random_detail_group_id;
    }
