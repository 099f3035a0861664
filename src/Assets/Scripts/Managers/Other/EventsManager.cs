/*
 * Turns incoming JSON events into in-game messages. EventOccured builds a Message, which parses
 * its type from the name field and formats localized text from fighter and trainer data. The
 * message is appended to a lazily created list, then OnEventOccured is invoked with the raw JSON.
 * Messages start unread, and UnreadMessages filters them into a new list on each read.
 */
using System;
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using LitJson;
using UnityEngine;
using Obravel.Storage;
using I2.Loc;

public class EventsManager : Singleton<EventsManager>
{
    List<Message> messages;
    public List<Message> Messages
    {
        get
        {
            if (messages == null)
                messages = new List<Message>();
            return messages;
        }
    }

    public List<Message> UnreadMessages
    {
        get
        {
            // A fresh list is built on each call, so adding or removing items here leaves Messages
            // untouched, though the Message objects themselves are shared.
            List<Message> unreadMessage = new List<Message>();
            foreach (var message in Messages) {
                if (!message.isRead) {
                    unreadMessage.Add(message);
                }
            }
            return unreadMessage;
        }
    }

    public enum MessageType
    {
        Training                    = 0,
        Resting                     = 1,
        SuspensionFinished          = 2
    }

    public class Message
    {
        public MessageType type;
        public string text;
        public bool isRead;

        public Message(JsonData data)
        {
            // Enum.Parse needs the name field to match a MessageType member such as Training. A
            // missing field gives an empty string, which makes Enum.Parse throw.
            type = (MessageType)System.Enum.Parse(typeof(MessageType), data.ParseToString("name", string.Empty));
            text = GetMessageText(type, data.ParseToJson("data", data));
            isRead = false;
        }

        /// <summary>
        /// Training reads fighter_id and trainer_id, and Resting reads only fighter_id.
        /// SuspensionFinished and any other type give empty text. The fighter comes from the gym's
        /// AllFighters, and the trainer ID is cast to byte for the trainer grid lookup.
        /// </summary>
        string GetMessageText(MessageType type, JsonData data)
        {
            string messageText = string.Empty;
            int fighterID = -1;
            FighterSimpleDTO fighterDTO = null;

            switch (type)
            {
                case MessageType.Training:
                    fighterID = data.ParseToInt("fighter_id", -1);
                    fighterDTO = GymManager.Instance.Gym.AllFighters[(long)fighterID].fighterSimpleDTO;
                    int trainerID = data.ParseToInt("trainer_id", -1);
                    TrainerGRSI trainer = Storage.GetGrid<TrainerGSI>().Get((byte)trainerID);
                    messageText = string.Format(ScriptLocalization.Game_Fighter.completedTraining, fighterDTO.FighterInfo().FirstName, trainer.Name);
                    break;
                case MessageType.Resting:
                    fighterID = data.ParseToInt("fighter_id", -1);
                    fighterDTO = GymManager.Instance.Gym.AllFighters[(long)fighterID].fighterSimpleDTO;
                    messageText = string.Format(ScriptLocalization.Game_Fighter.completedResting, fighterDTO.FighterInfo().FirstName);
                    break;
                case MessageType.SuspensionFinished:
                    break;
                default:
                    break;
            }
            return messageText;
        }
    }

    public Action<JsonData> OnEventOccured;
    public void EventOccured(JsonData data)
    {
        // The message is stored before listeners run, so handlers already see it in Messages and
        // UnreadMessages. If building it throws, no listener is called.
        Messages.Add(new Message(data));

        if (OnEventOccured != null)
            OnEventOccured(data);
    }
}
