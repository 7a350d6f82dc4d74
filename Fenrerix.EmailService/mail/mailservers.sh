#!/bin/bash
# Local mail servers for the e-mail service and its tests, on 127.0.0.1, from Debian's packages
# (python3-aiosmtpd, dovecot-pop3d): SMTP on port 2525 delivers each recipient's mail into
# folder/mail/<local part> (maildelivery.py), and POP3 on port 1110 serves that Maildir to the
# account of that name with the password "pop3secret".
# Usage: mailservers.sh start|stop [folder]   (run as root; default folder /tmp/fenrerix-mail)
root=${2:-/tmp/fenrerix-mail}
case "$1" in
start)
	mkdir -p "$root/mail" "$root/run"
	chown nobody:nogroup "$root/mail"
	cat > "$root/dovecot.conf" <<CONF
base_dir = $root/run
protocols = pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
log_path = $root/dovecot.log
mail_location = maildir:$root/mail/%n
passdb {
  driver = static
  args = password=pop3secret
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$root
}
service pop3-login {
  inet_listener pop3 {
    port = 1110
  }
}
service anvil {
  chroot =
}
CONF
	dovecot -c "$root/dovecot.conf" || exit 1
	PYTHONPATH="$(dirname "$0")" /usr/bin/python3 -m aiosmtpd -l 127.0.0.1:2525 -c maildelivery.Deliver "$root/mail" > "$root/smtp.log" 2>&1 &
	echo $! > "$root/smtp.pid"
	# wait until both ports answer
	for i in 1 2 3 4 5 6 7 8 9 10; do
		if (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/1110) 2>/dev/null; then exit 0; fi
		sleep 0.5
	done
	exit 1 ;;
stop)
	[ -f "$root/smtp.pid" ] && kill "$(cat "$root/smtp.pid")" && rm "$root/smtp.pid"
	dovecot -c "$root/dovecot.conf" stop ;;
esac
