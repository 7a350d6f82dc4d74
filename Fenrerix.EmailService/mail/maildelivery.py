# aiosmtpd handler for mailservers.sh: each recipient's mail goes into the Maildir named by the
# recipient's local part (alice@example.org -> FOLDER/alice), the mailbox that POP3 serves to that user.
import mailbox
import os


class Deliver:
    def __init__(self, folder):
        self.folder = folder

    @classmethod
    def from_cli(cls, parser, *args):
        return cls(args[0])

    async def handle_DATA(self, server, session, envelope):
        for recipient in envelope.rcpt_tos:
            mailbox.Maildir(os.path.join(self.folder, recipient.split('@')[0].lower())).add(envelope.content)
        return '250 OK'
